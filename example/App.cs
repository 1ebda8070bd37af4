// The host's part of the game: what Unity's player does around the project's scripts. It lays out the folders,
// starts the server stand-in, loads the first scene, runs frames and turns typed commands into input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;

public static class App
{
	public static string Root { get; } = FindRoot();
	public static CockpitServer.Server Server;
	static bool started;

	static string FindRoot()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Quadetra.csproj")))
			dir = dir.Parent;
		return dir == null ? Directory.GetCurrentDirectory() : dir.FullName;
	}

	/// <summary>Starts "game" (scene Loading) or "cockpit" (the services' test app) on a data folder;
	/// beforeFirstScene runs once the folder's prefs are loaded.</summary>
	public static void Start(string mode, string dataDir, int seed, Action beforeFirstScene = null)
	{
		Directory.CreateDirectory(dataDir);
		Host.Reset(dataDir, Path.Combine(Root, "StreamingAssets"), Path.Combine(Root, "Resources"), seed);
		if (started) FreshStatics.Reset();
		started = true;
		Scenes.Register();
		StartServer(dataDir);
		beforeFirstScene?.Invoke();
		SceneManager.LoadScene(mode == "cockpit" ? Scenes.CockpitFirst : "Loading");
		Host.Frame();
	}

	static void StartServer(string dataDir)
	{
		Server?.Stop();
		// QUADETRA_SERVER_URL points a run at another port of this machine (runs side by side).
		var settings = QUADETRA.QUADETRACockpit.CockpitSettings.Instance;
		settings.ServerUrl = Environment.GetEnvironmentVariable("QUADETRA_SERVER_URL") ?? settings.ServerUrl;
		var url = new Uri(settings.ServerUrl);
		Server = CockpitServer.Server.Start(url.Port, Path.Combine(dataDir, "server"));
	}

	/// <summary>Runs one typed command; returns false on exit.</summary>
	public static bool Command(string line)
	{
		var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		switch (p[0])
		{
			case "exit": return false;
			case "show": Console.Write(Host.Show(p.Length > 1 ? Need(p[1]) : null)); return true;
			case "tap": Host.Tap(Need(p[1]), p.Length > 2 ? p[2] : null); break;
			case "drag": Host.Drag(Need(p[1]), Need(p[2])); break;
			case "key": Host.KeyDown(KeyCode.Escape); break;
			case "tilt": Host.Acceleration = new Vector3(F(p[1]), F(p[2]), F(p[3])); break;
			case "wait": Host.Wait(F(p[1])); return true;
			case "pause": Host.SendToAll("OnApplicationPause", true); Host.SendToAll("OnApplicationFocus", false); break;
			case "resume": Host.SendToAll("OnApplicationPause", false); Host.SendToAll("OnApplicationFocus", true); break;
			case "focus": Host.SendToAll("OnApplicationFocus", p[1] == "on"); break;
			case "quit": Host.SendToAll("OnApplicationQuit"); break;
			case "offline": Host.Reachability = NetworkReachability.NotReachable; break;
			case "online": Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
			case "answer": Prime31.EtceteraAndroid.AnswerAlert(int.Parse(p[1])); break;
			default: Console.WriteLine("unknown command: " + p[0]); return true;
		}
		Host.Wait(0.5f);
		return true;
	}

	static GameObject Need(string path)
	{
		var go = Host.Find(path);
		if (go == null) throw new ArgumentException("no object " + path);
		return go;
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
