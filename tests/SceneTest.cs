/*
 * The constructor sends console output into Out and starts the scene, each test drives it through
 * Host, and Dispose restores the console, resets the engine and deletes the data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene in a data folder of its own and keeps what the program prints.
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// Each instance gets a new folder named by a fresh GUID.
	/// </summary>
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "seqtest_" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter Out = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected SceneHost Host;

	protected SceneTest()
	{
		// Console output is shared by the whole process, which is why parallel runs are switched
		// off for the assembly.
		Console.SetOut(Out);
		Start();
	}

	protected void Start()
	{
		Host = new SceneHost(Data);
		Host.Frames(2);
	}

	protected SeqSystem_Scr Seq => Host.Seq;

	protected T Get<T>(string path) => Host.Get(path).GetComponent<T>();

	// Lines printed while the action ran.
	protected string[] Printed(Action action)
	{
		// Only the text added after this length is split into lines.
		int from = Out.ToString().Length;
		action();
		return Out.ToString().Substring(from).Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	protected static int Count(string[] lines, string pattern) => lines.Count(l => Regex.IsMatch(l, pattern));

	public void Dispose()
	{
		Console.SetOut(console);
		AudioListener.outputFile = null;
		Engine.Reset();
		Directory.Delete(Data, true);
	}
}
