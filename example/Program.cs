// The start: reads the settings, builds the scene and runs one typed line at a time until quit or the end of input.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
AudioListener.outputFile = Environment.GetEnvironmentVariable("SEQ_WAV");
var host = new SceneHost(Environment.GetEnvironmentVariable("SEQ_DATA") ?? "data");
host.Frames(2);
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	if (!host.Run(line)) break;
}
