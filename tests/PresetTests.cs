/*
 * Drives the preset list through the scene host as a user would, then restarts the engine to check
 * what was kept in PlayerPrefs. Choose and Text wrap the open-and-pick sequence and the label
 * reads that the tests repeat. Direct calls to LoadPreset, SavePreset, SaveCodding and LoadCodding
 * check the same rules without the UI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PresetTests : SceneTest
{
	string Text(string path) => Get<UILabel>(path).text;

	void Choose(int row)
	{
		// Choose opens the list before each pick; the wait gives the opened list time before a row
		// under SpisokPanel/0 is tapped by index.
		Host.Tap("PresetButton");
		Host.Wait(0.3f);
		Host.Tap("SpisokPanel/0/" + row);
	}

	[Fact]
	public void Presets_ListSaveRenameLoadCancelAndTheLastComesBackOnTheNextStart()
	{
		Host.Tap("PlayButton");
		Choose(3);
		// Opening the list while playing is expected to set V_ThisStep_tmr_sv to -1; after Cancel
		// it must be positive again.
		Assert.Equal(-1, Seq.V_ThisStep_tmr_sv);
		Assert.Equal(new[] { "Basic", "Dubstep", "Empty kit", "Empty" }, Host.Get("SpisokPanel/0").transform.Cast<Transform>().Select(r => r.FindChild("Label").GetComponent<UILabel>().text));
		Seq.B_step[2, 5] = true;
		Seq.V_step_pan[2, 5] = -0.5f;
		Seq.V_snds[15] = 6;
		Host.Run("call ParButtonBPM/DopField ChangeBPM");
		Host.Tap("SaveButton_spisok");
		Host.Wait(1);
		Assert.InRange(Get<UILabel>("SaveButton_spisok/label").alpha, 0.4f, 0.6f);
		Assert.InRange(Host.Get("SaveButton_spisok/label").transform.localPosition.y, 30, 50);

		Host.Tap("SpisokPanel/0/3/Rename/Field");
		Host.Wait(0.7f);
		Host.Type("my beat");
		Host.Key("return");
		// Typed names come back title-cased, so "my beat" is shown as "My Beat".
		Assert.Equal("My Beat", Text("SpisokPanel/0/3/Label"));
		Host.Tap("CancelButton_spisok");
		Host.Wait(0.5f);
		Assert.Equal(0, Get<UIWidget>("PresetSetter").alpha);
		Assert.True(Seq.V_ThisStep_tmr_sv > 0);

		Choose(1);
		Host.Tap("LoadButton_spisok");
		Assert.Equal("Dubstep", Text("PresetButton/Label"));
		Assert.False(Seq.B_step[2, 5]);
		Host.Tap("ParButtonBPM/DopField");
		Host.Type("90");
		Host.Key("return");

		Choose(3);
		Host.Tap("SpisokPanel/0/3/Rename/Field");
		Host.Wait(0.7f);
		Host.Type("other");
		Host.Key("escape");
		Assert.Equal("My Beat", PlayerPrefs.GetString("PresetName_3"));
		Choose(3);
		Host.Tap("LoadButton_spisok");

		// Reset then Start rebuilds the scene over the same data folder, so only stored state
		// survives; slot 3 was loaded last and its cell, pan, pad sound and tempo of 120 must
		// return, not the 90 typed afterwards.
		Engine.Reset();
		Start();
		Assert.Equal("My Beat", Text("PresetButton/Label"));
		Assert.True(Seq.B_step[2, 5]);
		Assert.Equal(-0.5f, Seq.V_step_pan[2, 5]);
		Assert.Equal(6, Seq.V_snds[15]);
		Assert.Equal(120, Seq.V_BPM_sv);
	}

	[Fact]
	public void LoadPreset_AnUnsavedSlotLoadsItsBuiltInOrNothing()
	{
		// Slot 2 has no save, so its built-in kit loads with every pad sound -1; slot 5 has
		// neither, so the label keeps "Empty kit" while PresetLast still records 5.
		PresetButton().LoadPreset(2);
		Assert.Equal("Empty kit", Text("PresetButton/Label"));
		Assert.All(Seq.V_snds, s => Assert.Equal(-1, s));
		PresetButton().LoadPreset(5);
		Assert.Equal("Empty kit", Text("PresetButton/Label"));
		Assert.Equal(5, PlayerPrefs.GetInt("PresetLast"));
	}

	SeqPresetSetter_Scr PresetButton() => Get<SeqPresetSetter_Scr>("PresetButton");

	[Fact]
	public void SavePreset_DropsTheLeadingWordAndAnEmptyRenameIsStoredAsEmpty()
	{
		PresetButton().SavePreset(4, "(5) Night drive");
		Assert.Equal("Night drive", PlayerPrefs.GetString("PresetName_4"));
		Choose(4);
		Host.Tap("SpisokPanel/0/4/Rename/Field");
		Host.Wait(0.7f);
		// Eleven backspaces clear "Night drive", and the empty result is stored as "Empty".
		Host.Type("\b\b\b\b\b\b\b\b\b\b\b");
		Host.Key("return");
		Assert.Equal("Empty", PlayerPrefs.GetString("PresetName_4"));

		PresetButton().LoadPreset(3);
		PresetButton().SavePreset(3, "(4) ");
		Assert.Equal("Empty", Text("PresetButton/Label"));
		Engine.Reset();
		Start();
		Assert.Equal("Empty", Text("PresetButton/Label"));
	}

	[Fact]
	public void RenameField_OnADesktopTheHeldPressThatOpensItLeavesItOpenTillTheNextClick()
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		Choose(3);
		Host.Press("SpisokPanel/0/3/Rename/Field");
		Host.Wait(0.3f);
		Host.Release();
		Host.Type("my beat");
		Host.Tap("PlayButton");
		Assert.Equal("My Beat", PlayerPrefs.GetString("PresetName_3"));
	}

	[Fact]
	public void SaveCoddingAndLoadCodding_RoundTripACell()
	{
		Seq.B_step[3, 7] = true;
		Seq.V_step_vol[3, 7] = 0.756f;
		Seq.V_step_pitch[3, 7] = 1.2f;
		Seq.V_step_pan[3, 7] = -0.5f;
		// A cell codes as its flag, then volume, pitch and pan times 100, each followed by an
		// underscore; 0.756 becomes 75, so the volume reads back as 0.75.
		string code = Seq.SaveCodding(3, 7);
		Assert.Equal("1_75_120_-50_", code);
		Seq.LoadDef(3, 7);
		Seq.LoadCodding(code, 9, 1);
		Assert.True(Seq.B_step[9, 1]);
		Assert.Equal((0.75f, 1.2f, -0.5f), (Seq.V_step_vol[9, 1], Seq.V_step_pitch[9, 1], Seq.V_step_pan[9, 1]));
		Seq.LoadCodding("0_100_100_0_", 9, 1);
		Assert.False(Seq.B_step[9, 1]);
	}
}
