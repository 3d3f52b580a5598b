using UnityEngine;
using System;
using System.IO;
using System.Text;

public class MicrophoneRecord : MonoBehaviour
{
    AudioClip clip;
    public bool recording;
    bool micIn = false;

    private string deviceName;

    private float recordingTime;
    public int MAX_REC_TIME = 120;

    public GameObject Obj_spisok; // the recordings list (RecPanel_Scr)

    public bool Init()
    {
        micIn = false;
        recording = false;          
        if (Microphone.devices.Length > 0) // Does the user have any microphones connected?
        {
            micIn = true;
            deviceName = Microphone.devices[0];
            Debug.Log(deviceName); // Print the name of the microphone
        }
        else
        {
            micIn = false;
            Debug.Log("Microphone not Connected");
        }
        return micIn;
    }


    void Start()
    {
        recording = false;
    }

    void Update()
    {
        if (recording)
        {
            recordingTime += Time.deltaTime;
        }
    }


    void TrimClip()
    {
        // clip.samples / clip.length is samples per second, so with the 44100 Hz clip, 2.5 s of
        // recording gives 110250 samples. The product is cast down, so a partial sample is
        // dropped.
        int recordedSamples = (int)( (clip.samples / clip.length) * recordingTime);
        // Update can run a little past the clip's end, so the count is capped at the buffer size.
        recordedSamples = Mathf.Min(recordedSamples, clip.samples);

        float[] fullSoundData = new float[recordedSamples];

        // Fill the array with the audio data from the clip
        clip.GetData(fullSoundData, 0);

        // Create a new clip holding only what was actually recorded
        clip = AudioClip.Create("RecordedSound", fullSoundData.Length, 1, 44100, false, false);

        // Store The data in the new smaller clip
        clip.SetData(fullSoundData, 0);

        // Now save the clip:
        SaveClip();
    }

    // Writes the clip as a 16-bit WAV file into the data folder, lists it under the first free N of
    // SavedSampleName_N / SavedSamplePath_N and has the list rebuilt.
    void SaveClip()
    {
        int N = 0;
        while (PlayerPrefs.HasKey("SavedSampleName_" + N.ToString()))
        {
            N++;
        }
        string path = Path.Combine(Application.persistentDataPath, "Record_" + DateTime.Now.Ticks.ToString() + ".wav");

        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + samples.Length * 2);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)clip.channels);
            writer.Write(clip.frequency);
            writer.Write(clip.frequency * clip.channels * 2);
            writer.Write((short)(clip.channels * 2));
            writer.Write((short)16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(samples.Length * 2);
            foreach (float sample in samples)
            {
                writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * 32767));
            }
        }

        PlayerPrefs.SetString("SavedSampleName_" + N.ToString(), "Record " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.SetString("SavedSamplePath_" + N.ToString(), path);
        Obj_spisok.GetComponent<RecPanel_Scr>().InitSpisok();
    }

    public void StartRecording()
    {
        // Update only adds time while this flag is set, and StopRecording only trims when it is
        // set.
        recording = true;

        // this starts the recording without looping
        clip = Microphone.Start(deviceName, false, MAX_REC_TIME, 44100);
        recordingTime = 0.0f;
    }

    public void StopRecording()
    {
        // Without this check, a second stop would trim an already trimmed clip.
        if (recording)
        {
            recording = false;
            // stop the recording
            Microphone.End(deviceName);

            // Trim off the empty piece of the clip
            TrimClip();
        }
    }
}
