/*
 * Exercises the recorder and the list of saved recordings built from the SavedSampleName_ and
 * SavedSamplePath_ keys. Row, Label and Rows read that list by index, and Play returns what is
 * printed while a row starts playing.
 */
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

public class RecorderTests : SceneTest
{
	string Row(int i) => "RecList/0/" + i;

	// The row loads its file in a coroutine, so the sound starts a few frames after the tap.
	string[] Play(int i) => Printed(() =>
	{
		Host.Tap(Row(i) + "/PlayBut");
		Host.Frames(3);
	});

	string Label(int i) => Get<UILabel>(Row(i) + "/Label").text;

	/// <summary>
	/// Only rows active in the hierarchy are counted, so inactive children under the list do not
	/// add to the total.
	/// </summary>
	int Rows() => Host.Get("RecList/0").transform.Cast<Transform>().Count(t => t.gameObject.activeInHierarchy);

	// Recordings of a second each, named "Take i", then the scene starts again.
	void Saved(int count)
	{
		for (int i = 0; i < count; i++)
		{
			string path = Path.Combine(Data, "take_" + i + ".wav");
			using (var wav = new WaveFileWriter(path, new WaveFormat(44100, 16, 1)))
				wav.WriteSamples(Enumerable.Repeat(0.5f, 44100).ToArray(), 0, 44100);
			PlayerPrefs.SetString("SavedSampleName_" + i, "Take " + i);
			PlayerPrefs.SetString("SavedSamplePath_" + i, path);
		}
		Engine.Reset();
		Start();
	}

	[Fact]
	public void Recorder_StopSavesTheRecordedLengthAsAWavAndListsIt()
	{
		// Stopping before any start must save nothing.
		Host.Run("call Recorder StopRecording");
		Assert.False(PlayerPrefs.HasKey("SavedSampleName_0"));
		Host.Run("call Recorder StartRecording");
		Host.Wait(1);
		Host.Run("call Recorder StopRecording");
		string path = PlayerPrefs.GetString("SavedSamplePath_0");
		Assert.Equal(Path.GetFullPath(Data), Path.GetDirectoryName(path));
		// The second waited and the frame of the start call.
		using (var wav = new WaveFileReader(path)) Assert.InRange(wav.SampleCount, 44100, 44100 + 2 * 882);
		Assert.Equal(PlayerPrefs.GetString("SavedSampleName_0"), Label(0));
		Assert.Equal(1, Rows());
	}

	[Fact]
	public void Recordings_ShowPlayWithProgressStopDeleteScrollAndKeepTen()
	{
		// Of eleven saved, only ten are kept: Take 0 is dropped, the list starts at Take 1 and no
		// key 10 remains.
		Saved(11);
		Host.Frames(1);
		Assert.Equal(10, Rows());
		Assert.Equal("Take 1", Label(0));
		Assert.False(PlayerPrefs.HasKey("SavedSampleName_10"));

		Assert.Equal(1, Count(Play(0), "^sound RecRow take_1 vol 1"));
		Host.Wait(0.5f);
		// Half a second into a one-second clip the slider is between 0.5 and 0.6; a second tap
		// stops playback and resets it to 0.
		Assert.InRange(Get<UISlider>(Row(0) + "/Slider").value, 0.5f, 0.6f);
		Host.Tap(Row(0) + "/PlayBut");
		Assert.Equal(0, Get<UISlider>(Row(0) + "/Slider").value);

		Host.Tap(Row(0) + "/DelBut");
		Assert.Equal(9, Rows());
		Assert.Equal("Take 2", Label(0));

		// Once the first entry's file is deleted from disk, playing that row prints no sound.
		File.Delete(PlayerPrefs.GetString("SavedSamplePath_0"));
		Assert.Equal(0, Count(Play(0), "^sound"));

		Host.Press(Row(3));
		Host.Drag(0, 50);
		// A 50 drag moves the list by 50; the further 500 is held at 15 + 11 * 60 - 400 = 275.
		Assert.Equal(50, Host.Get("RecList/0").transform.localPosition.y, 3);
		Host.Drag(0, 500);
		Host.Release();
		// The range is set when the list is built, from its 11 rows then.
		Assert.Equal(15 + 11 * 60 - 400, Host.Get("RecList/0").transform.localPosition.y, 3);
	}

	[Fact]
	public void DeleteElement_MovesTheLaterRecordingsDownAndDropsTheLastName()
	{
		Saved(4);
		// Deleting entry 1 moves the names and paths of entries 2 and 3 down one slot and removes
		// the last keys.
		Host.Run("call RecList DeleteElement 1");
		Assert.Equal(new[] { "Take 0", "Take 2", "Take 3" }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("SavedSampleName_" + i)));
		Assert.EndsWith("take_3.wav", PlayerPrefs.GetString("SavedSamplePath_2"));
		Assert.False(PlayerPrefs.HasKey("SavedSampleName_3"));
		Assert.Equal(new[] { "Take 0", "Take 2", "Take 3" }, Enumerable.Range(0, 3).Select(Label));
		Assert.Equal(3, Rows());
	}
}
