using UnityEngine;

public class MicrophoneRecord : MonoBehaviour
{
    AudioClip clip;
    public bool recording;
    bool micIn = false;

    private string deviceName;

    private float recordingTime;
    public int MAX_REC_TIME = 120;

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

    void SaveClip()
    {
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
