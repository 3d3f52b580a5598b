using UnityEngine;
using Xunit;

public class NavigationTests : SceneTest
{
	/// <summary>
	/// Alpha of the "Black" overlay: 0 is clear, 1 fully covers the screen.
	/// </summary>
	float Black() => Get<UIWidget>("Black").alpha;

	void Escape()
	{
		// Twenty frames pass first, so the key never lands on the same frame as the action before
		// it.
		Host.Frames(20);
		Host.Key("escape");
	}

	[Fact]
	public void GoToButtons_FadeTheOverlayInThenLoadTheirLevelOrQuit()
	{
		SeqSystem_Scr first = Seq;
		Host.Tap("RestartButton");
		// Right after the tap the fade is only part way in.
		Assert.InRange(Black(), 0.2f, 0.9f);
		Host.Frames(10);
		// A new sequencer object after the fade means the level was loaded again.
		Assert.NotSame(first, Seq);
		Assert.Equal(0, Black());

		Host.Run("call BlackPanel GoToScene -1");
		float peak = 0;
		// Frames(1) runs after each read, so all 25 frames are sampled and the peak shows whether
		// the fade reached full cover.
		for (int f = 0; f < 25; f++, Host.Frames(1)) peak = System.Math.Max(peak, Black());
		Assert.Equal((1, 0), (peak, Black()));
		// After this fade nothing is printed, so no level load was tried.
		Assert.Empty(Printed(() => Host.Frames(10)));

		Assert.Contains("Level 1 is not in this project: the scene has ended", Printed(() =>
		{
			Host.Tap("MenuButton");
			Host.Frames(10);
		}));
		Assert.Empty(Engine.objects);
		// Ending the scene left no objects, so it is built again before the quit case.
		Start();
		Host.Tap("QuitButton");
		Host.Frames(10);
		Assert.True(Application.quit);
	}

	[Fact]
	public void Escape_ClosesTheChooserThenTheRecordingsThenTheOtherPanelThenGoesBack()
	{
		// A press on the first frame, without the wait Escape() adds, leaves the overlay clear.
		Host.Key("escape");
		Host.Frames(10);
		Assert.Equal(0, Black());

		Host.Tap("PresetButton");
		Host.Tap("RecButton");
		Host.Tap("FXButton");
		Host.Wait(0.5f);
		Escape();
		Assert.True(Host.Get("SeqPanel").activeSelf);
		Assert.False(Host.Get("FXPanel").activeSelf);
		Escape();
		Host.Wait(0.5f);
		Assert.Equal(0, Get<UIWidget>("PresetSetter").alpha);
		Escape();
		Host.Wait(0.5f);
		Assert.Equal(0, Get<UIWidget>("RecWindow").alpha);

		// With a back action set, escape runs that action and does not fade. Only the next escape
		// goes back.
		Host.Run("call BlackPanel SetBackAction StopPreset");
		Escape();
		Host.Frames(10);
		Assert.Equal(0, Black());
		Assert.Contains("Level 1 is not in this project: the scene has ended", Printed(() =>
		{
			Escape();
			Host.Frames(10);
		}));
	}

	[Fact]
	public void ClickButton_PlaysItsClipOnPress()
	{
		Assert.Equal(1, Count(Printed(() => Host.Tap("ClickButton")), "^sound ClickButton Click vol 1"));
	}

	[Fact]
	public void Viewport_FitsTheCameraBetweenItsCornersAndFollowsThem()
	{
		Camera cam = Get<Camera>("ViewportCamera");
		Assert.Equal((new Rect(0.25f, 0.25f, 0.5f, 0.5f), 0.5f), (cam.rect, cam.orthographicSize));
		Host.Get("ViewTL").transform.localPosition = new Vector3(-640, 360, 0);
		Host.Frames(1);
		Assert.Equal((new Rect(0, 0.25f, 0.75f, 0.75f), 0.75f), (cam.rect, cam.orthographicSize));
	}
}
