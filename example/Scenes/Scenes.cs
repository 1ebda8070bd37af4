// The scenes that Unity would load from scene files, built in code: a registry of builders and small helpers.
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string CockpitFirst = "CockpitLoading";

	public static void Register()
	{
		Host.RegisterScene("Loading", BuildLoading);
		Host.RegisterScene(CockpitFirst, BuildCockpitLoading);
	}

	/// <summary>A new object under a parent (or a root), at a local position.</summary>
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static Text Label(string name, GameObject parent, string text = "")
	{
		var t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static void BuildLoading()
	{
		var canvas = Make("Loading");
		var loading = canvas.AddComponent<LoadingSequance>();
		loading.progressText = Label("Progress", canvas);
	}
	static void BuildCockpitLoading() { Make("CockpitLoading"); }
}
