using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Hears the listener's output after the SEF_ behaviours that stand before it on "Main Camera".
public class Heard : MonoBehaviour
{
	public readonly List<float> left = new List<float>();

	void OnAudioFilterRead(float[] data, int channels)
	{
		// data holds the channels interleaved, so stepping by channels keeps the first (left)
		// sample of each frame.
		for (int i = 0; i < data.Length; i += channels) left.Add(data[i]);
	}
}

public class OutputTests : SceneTest
{
	// A hit of pad 0 at each loop's first step, a loop every 4 s.
	Heard Ear()
	{
		Seq.B_step[0, 0] = true;
		// At 240 BPM a step lasts 0.25 s, so the 16 steps take 4 s.
		Seq.V_BPM_sv = 240;
		Host.Tap("PlayButton");
		// It is added after the effects already on the camera, so it hears their output.
		Heard ear = GameObject.Find("Main Camera").AddComponent<Heard>();
		Engine.AwakeAll();
		return ear;
	}

	void SetClip(int snd, Func<int, float> wave, int samples)
	{
		AudioClip clip = AudioClip.Create("Own", samples, 1, 44100, false, false);
		clip.SetData(Enumerable.Range(0, samples).Select(wave).ToArray(), 0);
		Seq.Snds[snd] = clip;
	}

	// The left output from the next hit on, for the given seconds.
	float[] Hit(Heard ear, float seconds)
	{
		int from = 0;
		while (Seq.V_step_sv != 15) Host.Frames(1);
		while (Seq.V_step_sv == 15)
		{
			from = ear.left.Count;
			Host.Frames(1);
		}
		Host.Wait(seconds);
		return ear.left.Skip(from).ToArray();
	}

	static float Peak(IEnumerable<float> s) => s.Max(Math.Abs);

	[Fact]
	public void FxPad_TheSwitcherPicksTheEffectTheDragSetsItAndTheOutputChanges()
	{
		Heard ear = Ear();
		// A single impulse at sample 1 of a 100-sample clip.
		SetClip(0, i => i == 1 ? 1 : 0, 100);
		Host.Tap("FXButton");
		Host.Tap("FXDelay");
		Color on = Get<FXSwitcher_Scr>("FXDelay").Col_on;
		Assert.Equal(on, Get<UILabel>("FXDelay/Label").gradientTop);
		Assert.NotEqual(on, Get<UILabel>("FXReverb/Label").gradientTop);
		Assert.Equal(new[] { 0, 1f }, Hit(ear, 0.5f).Take(2));
		// The delay is still unset, so no echo follows the impulse.
		Assert.Equal(1, Hit(ear, 0.5f).Count(s => s != 0));

		Host.Press("FXPad");
		Host.Drag(100, 200);
		Host.Wait(0.5f);
		Assert.Equal(new Vector2(0.5f, 1), Seq.V_FX_delay_sv);
		Assert.Equal(1, Get<UIWidget>("FXMarker").alpha);
		Host.Release();
		Host.Wait(0.5f);
		Assert.Equal(0, Get<UIWidget>("FXMarker").alpha, 3);
		float[] echo = Hit(ear, 0.6f);
		// Searching from index 2 skips the dry impulse. The echo lands near 11025 samples, 0.25 s
		// at 44100 Hz.
		Assert.InRange(Array.FindIndex(echo, 2, s => Math.Abs(s) > 0.1f), 11020, 11030);

		Host.Tap("FXReverb");
		// Each effect keeps its own pad position: reverb starts centred, and delay gets back its
		// (100, 200).
		Assert.Equal(new Vector3(0, 0, 0), Host.Get("FXPad").transform.localPosition);
		Host.Press("FXPad");
		Host.Drag(-200, 100);
		Host.Release();
		// The clip ends after 100 samples, so any level past 4410 samples (0.1 s) is reverb tail.
		Assert.True(Hit(ear, 0.5f).Skip(4410).Sum(Math.Abs) > 0.1f);
		Host.Tap("FXDelay");
		Assert.Equal(new Vector3(100, 200, 0), Host.Get("FXPad").transform.localPosition);

		Host.Tap("FXFilter");
		// A 100 Hz sine lasting 8820 samples (0.2 s).
		SetClip(0, i => (float)Math.Sin(2 * Math.PI * 100 * i / 44100), 8820);
		Host.Tap("FXPad");
		// Skip 2205 and take 4410 to measure the middle 0.1 s of the tone, clear of its edges.
		Assert.InRange(Peak(Hit(ear, 0.3f).Skip(2205).Take(4410)), 0, 0.1f);
	}

	[Fact]
	public void Equaliser_ItsSlidersRuleTheOutputWhileItsPanelIsShown()
	{
		Heard ear = Ear();
		SetClip(0, i => (float)Math.Sin(2 * Math.PI * 100 * i / 44100), 8820);
		Host.Tap("EqButton");
		Assert.InRange(Peak(Hit(ear, 0.3f).Skip(2205).Take(4410)), 0.9f, 1.1f);
		Host.Run("slider EqPanel/Low 0");
		Assert.Equal(0, GameObject.Find("Main Camera").GetComponent<SEF_Equalizer>().lowFreq);
		Assert.InRange(Peak(Hit(ear, 0.3f).Skip(2205).Take(4410)), 0, 0.1f);

		Host.Tap("SeqButton");
		// Leaving the equaliser panel removes its effect, even with the slider still at 0.
		Assert.InRange(Peak(Hit(ear, 0.3f).Skip(2205).Take(4410)), 0.9f, 1.1f);
	}
}
