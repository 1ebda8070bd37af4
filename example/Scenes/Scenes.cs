// The scenes that Unity would load from scene files, built in code: a registry of builders and small helpers.
// A builder sets every field before any script wakes up (SceneManager.LoadScene defers Awake until it returns).
using System;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string CockpitFirst = "CockpitLoading";

	public static void Register()
	{
		Host.RegisterScene("Loading", BuildLoading);
		Host.RegisterScene("Main", BuildMain);
		Host.RegisterScene(CockpitFirst, BuildCockpitLoading);
		Host.RegisterScene("MainMenuScene", BuildMainMenuScene);
		Host.RegisterScene("AdsScene", BuildAdsScene);
		Host.RegisterScene("IAPScene", BuildIAPScene);
		Host.RegisterScene("InfoScene", BuildInfoScene);
		Host.RegisterScene("LogsScene", BuildLogsScene);
		Host.RegisterScene("PrefsScene", BuildPrefsScene);
		Host.RegisterScene("RateUsScene", BuildRateUsScene);
		Host.RegisterScene("SessionScene", BuildSessionScene);
		Host.RegisterScene("ButtonsScriptsScene", BuildButtonsScriptsScene);
		RegisterPrefabs();
	}

	static partial void RegisterPrefabs();

	/// <summary>A new object under a parent (or a root), at a local position.</summary>
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static Text Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
	{
		var t = Make(name, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A tappable button: a collider, the button's script and the press component that calls it.</summary>
	public static T Button<T>(string name, GameObject parent, float x = 0, float y = 0) where T : BaseButtonScript
	{
		var go = Make(name, parent, x, y);
		go.AddComponent<Collider2D>();
		var b = go.AddComponent<T>();
		go.AddComponent<CallOnPressButton>();
		return b;
	}

	static void BuildLoading()
	{
		var canvas = Make("Loading");
		var loading = canvas.AddComponent<LoadingSequance>();
		loading.progressText = Label("Progress", canvas);
	}
}
