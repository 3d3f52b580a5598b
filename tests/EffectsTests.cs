using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Effects take 44100 Hz samples one stereo pair at a time.
/// </summary>
public class EffectsTests
{
	const int Rate = 44100;

	static float[] Sine(double freq, int n, float amp = 1f) => Enumerable.Range(0, n).Select(i => amp * (float)Math.Sin(2 * Math.PI * freq * i / Rate)).ToArray();

	// The peak of the second half, once the effect has settled.
	static float Peak(float[] x) => x.Skip(x.Length / 2).Max(Math.Abs);

	// The amplitude of the second half from its RMS: a sine's sampled peak can fall short of it.
	static float Amplitude(float[] x) => (float)Math.Sqrt(2 * x.Skip(x.Length / 2).Average(s => s * s));

	static float[] Run(SoundEffect e, float[] left, float[] right = null)
	{
		var outL = new float[left.Length];
		for (int i = 0; i < left.Length; i++)
		{
			// With no right channel, the left input feeds both sides and the left output is read;
			// with one, the right output is read, as the stereo test needs.
			float l = left[i], r = right == null ? left[i] : right[i];
			e.NextSample(ref l, ref r);
			outL[i] = right == null ? l : r;
		}
		return outL;
	}

	// At the second sample: the delay lines never read back the first slot written after a reset.
	static float[] Impulse(int n)
	{
		var x = new float[n];
		x[1] = 1;
		return x;
	}

	static float Through(Filter.FilterMode mode, Filter.FilterOrder order, float cutoff, double freq)
	{
		var f = new Filter();
		f.SetFilterMode(mode);
		f.SetFilterOrder(order);
		f.SetCutoff(cutoff);
		f.SetResonance(0);
		// 8820 samples, 0.2 s. Cutoff is a fraction of Nyquist: 0.05 is 1102.5 Hz, so 100 Hz lies
		// well below and 10000 Hz well above.
		return Amplitude(Sine(freq, 8820).Select(f.Process).ToArray());
	}

	[Fact]
	public void Filter_PassesItsSideOfTheCutoffAndCutsTheOther()
	{
		var first = Filter.FilterOrder.First_6db_oct;
		Assert.InRange(Through(Filter.FilterMode.LowPass, first, 0.05f, 100), 0.95f, 1.01f);
		Assert.InRange(Through(Filter.FilterMode.LowPass, first, 0.05f, 10000), 0, 0.2f);
		Assert.InRange(Through(Filter.FilterMode.HighPass, first, 0.05f, 100), 0, 0.2f);
		Assert.InRange(Through(Filter.FilterMode.HighPass, first, 0.05f, 10000), 0.8f, 1.01f);
		// At 0.1 the centre is 2205 Hz.
		float centre = Through(Filter.FilterMode.BandPass, Filter.FilterOrder.Second_12db_oct, 0.1f, 2205);
		Assert.True(centre > 4 * Through(Filter.FilterMode.BandPass, Filter.FilterOrder.Second_12db_oct, 0.1f, 100));
		Assert.True(centre > 4 * Through(Filter.FilterMode.BandPass, Filter.FilterOrder.Second_12db_oct, 0.1f, 15000));
		Assert.True(Through(Filter.FilterMode.LowPass, Filter.FilterOrder.Fourth_24db_oct, 0.05f, 10000) < Through(Filter.FilterMode.LowPass, first, 0.05f, 10000) / 10);
		// Every order is -3 dB at its cutoff, up to Nyquist, and band-pass passes its centre.
		foreach (Filter.FilterOrder order in Enum.GetValues(typeof(Filter.FilterOrder)))
			foreach (float cutoff in new[] { 0.05f, 0.4f, 0.9f })
			{
				// -3 dB is an amplitude of about 0.707.
				Assert.InRange(Through(Filter.FilterMode.LowPass, order, cutoff, cutoff * Rate / 2), 0.68f, 0.73f);
				Assert.InRange(Through(Filter.FilterMode.HighPass, order, cutoff, cutoff * Rate / 2), 0.68f, 0.73f);
				Assert.True(Through(Filter.FilterMode.BandPass, order, cutoff, cutoff * Rate / 2) >= 0.7f);
			}
		Assert.True(Through(Filter.FilterMode.HighPass, first, 0.4f, 18000) > 0.95f);
		Assert.True(Through(Filter.FilterMode.LowPass, first, 0.4f, 18000) < 0.25f);
	}

	[Fact]
	public void DelayAndReverb_EchoAfterTheirDelayAndAddNothingAtMixZero()
	{
		var delay = new Delay(0.1f) { effectEnabled = true };
		// 0.1 s at 44100 Hz is 4410 samples; after the impulse at index 1 the echo peaks near
		// 4411.
		delay.SetDelay(1);
		delay.SetDecay(0.5f);
		delay.SetMixLevel(0.5f);
		float[] echo = Run(delay, Impulse(8000));
		Assert.All(echo.Skip(2).Take(4000), s => Assert.Equal(0, s));
		Assert.InRange(Array.IndexOf(echo, echo.Skip(2).Max()), 4408, 4412);

		var reverb = new Reverb(4) { effectEnabled = true };
		reverb.SetMixLevel(1);
		reverb.SetDecay(1);
		float[] tail = Run(reverb, Impulse(Rate));
		Assert.All(tail.Skip(2).Take(5000), s => Assert.Equal(0, s));
		Assert.True(tail.Skip(5000).Sum(Math.Abs) > 0.1f);

		float[] signal = Sine(440, 20000);
		// No mix level is set, so these rely on the mix starting at zero.
		foreach (SoundEffect dry in new SoundEffect[] { new Delay(0.1f), new Reverb(4) })
		{
			dry.effectEnabled = true;
			Assert.Equal(signal, Run(dry, signal));
		}
	}

	[Fact]
	public void Equalizer_HalfIsFlatAndZeroRemovesTheBand()
	{
		var eq = new Equalizer(3) { effectEnabled = true };
		for (int b = 0; b < 3; b++) eq.SetBandLevel(b, 0.5f);
		float[] signal = Sine(100, 8820).Zip(Sine(15000, 8820), (a, b) => (a + b) / 2).ToArray();
		Assert.Equal(signal, Run(eq, signal));

		eq = new Equalizer(3) { effectEnabled = true };
		eq.SetBandLevel(0, 0);
		Assert.InRange(Peak(Run(eq, Sine(100, 8820))), 0, 0.1f);
		Assert.InRange(Peak(Run(eq, Sine(15000, 8820))), 0.7f, 1.3f);

		eq = new Equalizer(3) { effectEnabled = true };
		eq.SetBandLevel(1, 0);
		Assert.True(Amplitude(Run(eq, Sine(8820, 8820))) < 0.35f);
	}

	[Fact]
	public void Compressor_LowersALoudSignalAndItsMeterRises()
	{
		var c = new Compressor { effectEnabled = true };
		Assert.Equal(0, c.GetCompressionLevel());
		// One second at 0.9 amplitude; the quiet run at 0.1 must come out within 1 %.
		Assert.True(Peak(Run(c, Sine(200, Rate, 0.9f))) < 0.6f);
		Assert.True(c.GetCompressionLevel() > 0.3f);
		var quiet = new Compressor { effectEnabled = true };
		Assert.InRange(Peak(Run(quiet, Sine(200, 8820, 0.1f))), 0.099f, 0.101f);
	}

	[Fact]
	public void Distortion_Clips()
	{
		var d = new Distortion { effectEnabled = true };
		Assert.InRange(Peak(Run(d, Sine(100, 8820))), 0.45f, 0.52f);
		d = new Distortion { effectEnabled = true };
		Assert.InRange(Peak(Run(d, Sine(100, 8820, 0.1f))), 0.17f, 0.2f);
		foreach ((float gain, float low, float high) in new[] { (0f, 0.13f, 0.15f), (1f, 0.5f, 0.54f) })
		{
			d = new Distortion { effectEnabled = true };
			d.SetDistortionMode(Distortion.DistortionMode.Logarithmic);
			d.SetGain(gain);
			Assert.InRange(Peak(Run(d, Sine(100, 8820, 0.1f))), low, high);
		}
	}

	[Fact]
	public void Boosters_ChangeTheLevelAndTheirMetersReadIt()
	{
		var bass = new BassBooster { effectEnabled = true };
		bass.SetLevel(1);
		bass.SetFrequency(1);
		// A 50 Hz period is 882 samples, so 9040 samples end about 10.25 periods in, at a crest.
		Assert.InRange(Peak(Run(bass, Sine(50, 9040, 0.5f))), 0.75f, 0.85f);
		// The meter reads the last sample: the sine ends near its crest.
		Assert.True(bass.GetBassLevel() > 0.5f);
		Assert.InRange(Peak(Run(bass, Sine(10000, 8820, 0.5f))), 0.15f, 0.2f);
		// 20000 silent samples let the meter fall.
		Run(bass, new float[20000]);
		Assert.True(bass.GetBassLevel() < 0.01f);

		var gain = new GainBooster { effectEnabled = true };
		gain.SetGain(1);
		Assert.Equal(0.547f, Run(gain, new[] { 0.1f })[0], 3);
		// For a single sample the meter reads the output times √2, about 0.774.
		Assert.Equal(0.547f * Mathf.Sqrt(2), gain.GetVolumeLevel(), 3);
		gain.SetGain(0);
		Assert.Equal(0, Run(gain, new[] { 0.1f })[0]);
		Assert.Equal(0, gain.GetVolumeLevel());
	}

	[Fact]
	public void StereoEnhancer_MixesEachChannelIntoTheOther()
	{
		var s = new StereoEnhancer { effectEnabled = true };
		float[] right = Run(s, Impulse(2000), new float[2000]);
		// The whole cross-feed is one sample of 0.5, 551 samples (12.5 ms) after the impulse at
		// index 1.
		Assert.Equal(0.5f, right[552]);
		Assert.Equal(0.5f, right.Sum());
	}

	[Fact]
	public void DisabledEffects_LeaveSamplesAsTheyWere()
	{
		float[] signal = Sine(300, 4000);
		// Each effect starts with effectEnabled false.
		foreach (SoundEffect e in new SoundEffect[] { new Reverb(2), new Delay(0.1f), new Compressor(), new Distortion(), new Equalizer(3), new BassBooster(), new GainBooster(), new StereoEnhancer() })
			Assert.Equal(signal, Run(e, signal));
	}

	[Fact]
	public void SefBehaviours_RunTheEffectsOnTheListenerFromTheFieldsThatTheSequencerSets()
	{
		// A fresh folder per run, so no earlier prefs.json is read.
		var data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "seqtest_" + Guid.NewGuid().ToString("N"));
		var host = new SceneHost(data);
		host.Frames(1);
		GameObject cam = GameObject.Find("Main Camera");
		float[] Filtered<T>(float[] mono)
		{
			// Each mono sample is doubled into an interleaved pair for two channels, and the left
			// samples are taken back.
			float[] buf = mono.SelectMany(s => new[] { s, s }).ToArray();
			typeof(T).GetMethod("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cam.GetComponent<T>(), new object[] { buf, 2 });
			return buf.Where((s, i) => i % 2 == 0).ToArray();
		}
		float[] impulse = Impulse(Rate);
		// Before the sequencer sets its FX fields, all three pass the signal unchanged.
		Assert.Equal(impulse, Filtered<SEF_reverb>(impulse));
		Assert.Equal(impulse, Filtered<SEF_delay>(impulse));
		Assert.Equal(impulse, Filtered<SEF_Equalizer>(impulse));

		host.Seq.V_FX_reverb_sv = new Vector2(0.5f, -1);
		host.Seq.V_FX_delay_sv = new Vector2(0.5f, 1);
		host.Seq.V_FX_filter_sv = new Vector2(0, 0);
		// One frame carries the new fields into the effects.
		host.Frames(1);
		Assert.True(Filtered<SEF_reverb>(impulse).Skip(5000).Sum(Math.Abs) > 0.1f);
		float[] echo = Filtered<SEF_delay>(impulse);
		// Delay at 0.5 puts the echo near 11025 samples, 0.25 s.
		Assert.InRange(Array.IndexOf(echo, echo.Skip(2).Max()), 11020, 11030);
		Assert.InRange(Peak(Filtered<SEF_Equalizer>(Sine(100, 8820))), 0, 0.1f);
		// The filter pad: x from low (left) through the centre to high, y from silent through 1 to 2.
		foreach ((Vector2 pad, float low, float mid, float high) in new[] { (new Vector2(-0.8f, 0), 1f, 0f, 0f), (new Vector2(0.45f, 0.5f), 0f, 0.8f, 1.44f), (new Vector2(0, -1), 0f, 0f, 0f) })
		{
			host.Seq.V_FX_filter_sv = pad;
			// No frame runs between setting the pad and reading V_eqv2.
			Vector3 bands = cam.GetComponent<Eqv_Scr>().V_eqv2;
			Assert.Equal((low, mid, high), ((float)Math.Round(bands.x, 3), (float)Math.Round(bands.y, 3), (float)Math.Round(bands.z, 3)));
		}
		// Reset comes before deleting the folder the host was given.
		Engine.Reset();
		System.IO.Directory.Delete(data, true);
	}
}
