// Starts the game (`game`) or the services' test app (`cockpit`) and reads typed commands (see README).
using System;
using System.IO;
using UnityEngine.Hosting;

string mode = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : "game";
string data = Path.Combine(App.Root, ".data");
int seed = 1;
for (int i = 0; i < args.Length - 1; i++)
{
	if (args[i] == "--data") data = args[i + 1];
	if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
}
App.Start(mode, Path.GetFullPath(data), seed);
Host.Wait(1f);
Console.WriteLine("[" + Host.CurrentScene + "] type a command (show, tap PATH, drag PATH PATH, key escape, wait S, exit)");
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		if (!App.Command(line)) break;
	}
	catch (Exception e)
	{
		Console.WriteLine(e.Message);
	}
	if (Host.QuitRequested) break;
}
Host.End();
App.Server?.Stop();
