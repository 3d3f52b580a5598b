/*
 * Checks the sequencer scene through taps, slider values and printed sound lines: start-up state,
 * stepping and timing, pads, panels, the sound chooser, tempo, metronome, step sliders and list
 * scrolling. Timing assertions rely on frames of 1/50 s, so 0.5 s is about 25 frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SequencerTests : SceneTest
{
	string Texture(string path) => Get<UITexture>(path).mainTexture.name;

	[Fact]
	public void Start_MakesTheSoundersAndLoadsPresetZeroAndTheTempo()
	{
		// Start makes 15 sounders, 16 pads and 16 lamps; preset "Basic" gives the first eight pads
		// sounds 0 to 7 and the rest -1.
		Assert.Equal(15, Engine.Active<SeqSounder_Scr>().Count());
		Assert.Equal(16, Engine.Active<SeqPad_Scr>().Count());
		Assert.Equal(16, GameObject.FindGameObjectsWithTag("Lamps").Length);
		Assert.Equal("Basic", Get<UILabel>("PresetButton/Label").text);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, -1, -1, -1, -1, -1, -1, -1, -1 }, Seq.V_snds);
		Assert.Equal(120, Seq.V_BPM_sv);
		Assert.Equal("Kick 1", Get<UILabel>("Pads/0/Label").text);
	}

	[Fact]
	public void Play_AdvancesAStepEveryHalfSecondAndSoundsASetCellOnceALoop()
	{
		Seq.B_step[0, 0] = true;
		Seq.V_step_vol[0, 0] = 0.5f;
		Seq.V_step_pitch[0, 0] = 1.5f;
		Seq.V_step_pan[0, 0] = -0.5f;
		var changes = new List<int>();
		var frames = new List<int>();
		string[] lines = Printed(() =>
		{
			Host.Tap("PlayButton");
			// Records each change of the current step with its frame number over 430 frames.
			for (int f = 0, last = -1; f < 430; f++, Host.Frames(1))
				if (Seq.V_step_sv != last)
				{
					changes.Add(last = Seq.V_step_sv);
					frames.Add(f);
				}
		});
		// At 120 BPM a step lasts 0.5 s, 25 frames, so 430 frames cover the loop 0 to 15 and its
		// return to 0, sounding cell 0,0 twice.
		Assert.Equal(2, Count(lines, "^sound Sounder Kick vol 0.5 pitch 1.5 pan -0.5 at"));
		Assert.Equal(Enumerable.Range(0, 16).Append(0), changes);
		Assert.All(frames.Zip(frames.Skip(1), (a, b) => b - a), d => Assert.InRange(d, 24, 26));
		Assert.Equal("lamp_on", Texture("LampAnchor/" + Seq.V_step_sv));
		Assert.Equal("lamp_off", Texture("LampAnchor/" + (Seq.V_step_sv + 1)));

		Host.Tap("PlayButton");
		Assert.Equal(-1, Seq.V_step_sv);
		Assert.All(GameObject.FindGameObjectsWithTag("Lamps"), l => Assert.Equal("lamp_off", l.GetComponent<UITexture>().mainTexture.name));

		// SeqSignal 2 while playing must stop playback at once and leave the step at -1.
		Host.Tap("PlayButton");
		Host.Wait(1.1f);
		Host.Run("call \"UI Root\" SeqSignal 2");
		int step = Seq.V_step_sv;
		Host.Wait(1);
		Assert.Equal(-1, step);
		Assert.Equal(-1, Seq.V_step_sv);
	}

	[Fact]
	public void FullStep_TheSoundQueuedBehindAClipThatEndsFirstStillPlays()
	{
		// Clip 0 becomes 1323 samples at 44100 Hz, 30 ms, and pads 8 to 15 reuse sound 1; all 16
		// sounds on step 0 must still be printed.
		Seq.Snds[0] = AudioClip.Create("Short", 1323, 1, 44100, false, false);
		for (int p = 0; p < 16; p++)
		{
			Seq.V_snds[p] = p < 8 ? p : 1;
			Seq.B_step[p, 0] = true;
		}
		Host.Tap("PlayButton");
		Assert.Equal(16, Count(Printed(() => Host.Wait(1.5f)), "^sound Sounder"));
	}

	[Fact]
	public void TapPad_SoundsItLightsItAndWhilePlayingWritesTheStep()
	{
		// A press sounds the pad and lights it a frame later, but with playback stopped it writes
		// no step.
		string[] lines = Printed(() => Host.Press("Pads/4"));
		Assert.Equal(1, Count(lines, "^sound Sounder Snare vol 1 pitch 1 pan 0"));
		Host.Frames(1);
		Assert.Equal("on", Texture("Pads/4"));
		Host.Release();
		Assert.DoesNotContain(true, Seq.B_step.Cast<bool>());
		Host.Wait(0.5f);
		Assert.Equal("off", Texture("Pads/4"));

		Host.Tap("PlayButton");
		Host.Wait(1.1f);
		Host.Tap("Pads/4");
		// Pad child 4 writes row 1 and pad child 1 clears row 4, so child order under Pads is not
		// the row order.
		Assert.True(Seq.B_step[1, Seq.V_step_sv]);

		lines = Printed(() => Host.Tap("Pads/3"));
		Assert.Equal(0, Count(lines, "^sound"));
	}

	[Fact]
	public void PanelButton_ShowsItsPanelAndHidesTheOthers()
	{
		Host.Tap("FXButton");
		Host.Frames(1);
		Assert.True(Host.Get("FXPanel").activeSelf);
		Assert.False(Host.Get("SeqPanel").activeSelf);
		Assert.False(Host.Get("EqPanel").activeSelf);
		Assert.Equal("on", Texture("FXButton"));
		Assert.Equal("off", Texture("SeqButton"));
	}

	[Fact]
	public void ClearButton_EmptiesThatPadsSteps()
	{
		// Steps 0, 3, 6, 9, 12 and 15 are set on rows 4 and 5, and only row 4 must be cleared.
		for (int s = 0; s < 16; s += 3)
			Seq.B_step[4, s] = Seq.B_step[5, s] = true;
		Host.Tap("Pads/1/Clear");
		Assert.Equal(0, Enumerable.Range(0, 16).Count(s => Seq.B_step[4, s]));
		Assert.Equal(6, Enumerable.Range(0, 16).Count(s => Seq.B_step[5, s]));
	}

	[Fact]
	public void EditButton_ChoosesAPadsSound()
	{
		Host.Tap("PlayButton");
		Host.Tap("Pads/0/Edit");
		Host.Wait(0.3f);
		Assert.Equal(1, Get<UIWidget>("PresetSetter").alpha);
		Assert.Equal(0, Get<UITexture>("SaveButton_spisok").alpha);
		Assert.Equal(-1, Seq.V_ThisStep_tmr_sv);
		Assert.Equal(8, Host.Get("SpisokPanel/0").transform.childCount);
		Assert.Equal("Perc 8", Get<UILabel>("SpisokPanel/0/7/Label").text);

		// Load with no row chosen keeps sound 0; choosing row 2 then loading gives pad 0 sound 2.
		Host.Tap("LoadButton_spisok");
		Assert.Equal(0, Seq.V_snds[0]);
		Host.Tap("SpisokPanel/0/2");
		Assert.Equal("(3) HiHat 3", Get<UILabel>("MainLabel").text);
		Assert.Equal(1, Count(Printed(() => Host.Tap("SpisokPanel/0/2/Play")), "^sound Sounder HiHat vol 1 pitch 1 pan 0"));
		Host.Tap("LoadButton_spisok");
		Host.Wait(1);
		Assert.Equal(2, Seq.V_snds[0]);
		Assert.Equal("HiHat 3", Get<UILabel>("Pads/0/Label").text);
		Assert.Equal(0, Get<UIWidget>("PresetSetter").alpha);
		Assert.Equal(1, Get<UITexture>("SaveButton_spisok").alpha);
		Assert.True(Seq.V_ThisStep_tmr_sv > 0);

		// Cancel after choosing row 5 keeps sound 2.
		Host.Tap("Pads/0/Edit");
		Host.Tap("SpisokPanel/0/5");
		Host.Tap("CancelButton_spisok");
		Host.Wait(1);
		Assert.Equal(2, Seq.V_snds[0]);
		Assert.Equal(0, Get<UIWidget>("PresetSetter").alpha);
	}

	[Fact]
	public void BpmField_SetsTheTempoClampedAndRefusesText()
	{
		Host.Tap("PlayButton");
		// Values are clamped to 40 to 240, and "abc" leaves the last value, 40.
		foreach ((string typed, int bpm) in new[] { ("150", 150), ("999", 240), ("7", 40), ("abc", 40) })
		{
			Host.Tap("ParButtonBPM/DopField");
			Host.Type(typed);
			Host.Key("return");
			Assert.Equal(bpm, Seq.V_BPM_sv);
			Assert.Equal(bpm, PlayerPrefs.GetInt("BPM"));
		}
		Assert.Equal("40", Get<UILabel>("DopField/Label").text);
		int step = Seq.V_step_sv;
		// At 40 BPM a step lasts 60 / 40 = 1.5 s, so 1.6 s advances exactly one step.
		Host.Wait(1.6f);
		Assert.Equal(step + 1, Seq.V_step_sv);
	}

	[Fact]
	public void Metronome_TicksOncePerStepUntilSwitchedOff()
	{
		Host.Tap("Metronome");
		Host.Tap("PlayButton");
		var textures = new HashSet<string>();
		string[] lines = Printed(() =>
		{
			// 100 frames are 2 s, four steps at 120 BPM, hence four ticks while the texture
			// alternates between tick_1 and tick_2.
			for (int f = 0; f < 100; f++, Host.Frames(1)) textures.Add(Texture("Metronome"));
		});
		Assert.Equal(4, Count(lines, "^sound Metronome Tick"));
		Assert.Equal(new HashSet<string> { "tick_1", "tick_2" }, textures);
		Host.Tap("Metronome");
		Assert.Equal(0, Count(Printed(() => Host.Wait(2)), "^sound Metronome"));
		Assert.Equal("off", Texture("Metronome"));
	}

	[Fact]
	public void StepSlider_SetsEveryPadAtItsStep()
	{
		Host.Run("slider SlidersAnchor/3 0.3");
		Assert.All(Enumerable.Range(0, 16), p => Assert.Equal(0.3f, Seq.V_step_vol[p, 3]));
		Assert.Equal(1, Seq.V_step_vol[0, 2]);
		// V_type_on 1 and 2 switch the slider to pitch and pan: 0.25 is printed as pitch 0.75 and
		// 0 as pan -1.
		Get<SlidersAnchor_Scr>("SlidersAnchor").V_type_on = 1;
		Host.Run("slider SlidersAnchor/3 0.25");
		Get<SlidersAnchor_Scr>("SlidersAnchor").V_type_on = 2;
		Host.Run("slider SlidersAnchor/3 0");
		Seq.B_step[0, 3] = true;
		Host.Tap("PlayButton");
		Assert.Equal(1, Count(Printed(() => Host.Wait(2.1f)), "^sound Sounder Kick vol 0.3 pitch 0.75 pan -1"));
	}

	[Fact]
	public void ListRow_DragScrollsWithinRangeAndOnlyAShortTapChooses()
	{
		Host.Tap("Pads/0/Edit");
		Host.Wait(0.3f);
		Transform anchor = Host.Get("SpisokPanel/0").transform;
		Host.Press("SpisokPanel/0/1");
		Host.Drag(0, 10);
		Assert.Equal(10, anchor.localPosition.y, 2);
		Host.Drag(0, 100);
		// The drag is capped at 5 + 8 * 40 - 300 = 25 for eight rows, and a drag down stops at 0.
		Assert.Equal(5 + 8 * 40 - 300, anchor.localPosition.y, 2);
		Host.Release();
		Host.Press("SpisokPanel/0/1");
		Host.Drag(0, -200);
		Host.Release();
		Assert.Equal(0, anchor.localPosition.y);
		Host.Press("SpisokPanel/0/1");
		// A press held 0.6 s chooses nothing; only a short tap sets V_choosen_sv.
		Host.Wait(0.6f);
		Host.Release();
		Assert.Equal(-1, Get<SeqSpisok_Scr>("SpisokPanel").V_choosen_sv);
		Host.Tap("SpisokPanel/0/1");
		Assert.Equal(1, Get<SeqSpisok_Scr>("SpisokPanel").V_choosen_sv);
	}
}
