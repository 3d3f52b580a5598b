// Stand-in for Unity's engine (UnityEngine): clips, sources playing through time, the listener that mixes each
// frame through OnAudioFilterRead into a WAV file, a silent microphone and WWW for WAV files (read with NAudio).
using System;
using System.IO;
using NAudio.Wave;

namespace UnityEngine
{
	public static class AudioSettings
	{
		public static int outputSampleRate => 44100;
	}

	public sealed class AudioClip : Object
	{
		public int samples, channels, frequency;
		internal float[] data;

		public float length => (float)samples / frequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
			return true;
		}
	}

	public sealed class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, panStereo, time;
		public bool isPlaying { get; private set; }

		// The speaker's stand-in: each sound started prints a line.
		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			time = 0;
			Debug.Log("sound " + gameObject.name + " " + clip.name + " vol " + volume.ToString("0.##") + " pitch " + pitch.ToString("0.##") + " pan " + panStereo.ToString("0.##") + " at " + Time.time.ToString("0.00"));
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		// Adds this frame's sound into the stereo buffer and moves on by deltaTime times pitch. It starts at
		// a whole number of output samples, so the float error in time repeats or skips no sample.
		internal void Render(float[] buf)
		{
			float step = pitch * clip.frequency / AudioSettings.outputSampleRate, pos = (float)Math.Round(time * clip.frequency / step) * step;
			float left = volume * Mathf.Clamp(1 - panStereo, 0, 1), right = volume * Mathf.Clamp(1 + panStereo, 0, 1);
			for (int i = 0; i < buf.Length; i += 2, pos += step)
			{
				int k = (int)pos * clip.channels;
				if (k >= clip.data.Length) break;
				buf[i] += clip.data[k] * left;
				buf[i + 1] += clip.data[k + clip.channels - 1] * right;
			}
			time += Time.deltaTime * pitch;
			if (time >= clip.length) Stop();
		}
	}

	public sealed class AudioListener : Component
	{
		// Where the mixed output goes; none while null.
		public static string outputFile;
		static string writerFile;
		static WaveFileWriter writer;

		internal static void Mix()
		{
			var buf = new float[(int)(AudioSettings.outputSampleRate * Time.deltaTime) * 2];
			AudioListener listener = null;
			foreach (Component c in Engine.Active<Component>())
			{
				if (c is AudioSource s && s.isPlaying) s.Render(buf);
				if (c is AudioListener l && listener == null) listener = l;
			}
			if (listener != null)
				foreach (Component c in listener.gameObject.components.ToArray())
					if (c is MonoBehaviour && c.started) Engine.Call(c, "OnAudioFilterRead", buf, 2);
			if (writerFile != outputFile)
			{
				writer?.Dispose();
				writer = outputFile == null ? null : new WaveFileWriter(outputFile, WaveFormat.CreateIeeeFloatWaveFormat(AudioSettings.outputSampleRate, 2));
				writerFile = outputFile;
			}
			writer?.WriteSamples(buf, 0, buf.Length);
			writer?.Flush();
		}
	}

	// One device that records silence.
	public static class Microphone
	{
		public static string[] devices = { "Stand-in microphone" };
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) => AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
		public static void End(string deviceName) { }
	}

	// Reads a file URL at once; a coroutine that yields it resumes on the next frame.
	public sealed class WWW
	{
		public string error;
		public float progress;
		readonly string url;
		readonly byte[] bytes;

		public WWW(string url)
		{
			this.url = url;
			try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
			catch (Exception e) { error = e.Message; }
			progress = 1;
		}

		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			using var reader = new WaveFileReader(new MemoryStream(bytes));
			int channels = reader.WaveFormat.Channels;
			var data = new float[reader.SampleCount * channels];
			int read = reader.ToSampleProvider().Read(data, 0, data.Length);
			AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension(url), read / channels, channels, reader.WaveFormat.SampleRate, threeD, stream);
			clip.SetData(data, 0);
			return clip;
		}
	}
}
