// The Main scene's settings page (G12): the sound, colour-blind and gyro toggles (each one's "Inner" sprite shows
// on/off) and the leaderboard; the tutorial replay and restore buttons come from their own files. The gyro object
// turns the ring with the device's tilt (the ring shows its angle).
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	static partial void BuildSettings(GameObject page)
	{
		var sound = Toggle<ToggleSoundScript>("Sound", page, 300).AddComponent<ToggleSettingButton>();
		(sound.innerButton, sound.buttonOn, sound.buttonOff) = (Inner(sound.gameObject), Blank("on"), Blank("off"));
		Pressed(Toggle<ToggleColorblindScript>("Colorblind", page, 200));
		Pressed(Toggle<ToggleGyroScript>("Gyro", page, 100));
		Button<LeaderboardButtonScript, ChangeTextColorButton>("Leaderboard", page, "Leaderboard").transform.localPosition = new Vector3(0, -200, 0);

		var ring = Host.Find("Main/Game/Ring");
		var gyro = Make("Gyro", Host.Find("Main")).AddComponent<GyroRotate>();
		gyro.objectsToRotate = new[] { ring };
		Show(ring, () => Mathf.RoundToInt(ring.transform.localRotation.eulerAngles.z) % 360 + " degrees");
	}

	static GameObject Toggle<T>(string name, GameObject page, float y) where T : BaseToggleButtonScript
	{
		var go = Make(name, page, 0, y);
		go.AddComponent<Collider2D>();
		go.AddComponent<T>();
		return go;
	}

	static void Pressed(GameObject toggle)
	{
		var b = toggle.AddComponent<PressedToggleSettingButton>();
		b.innerButton = Inner(toggle);
		(b.buttonOnPressed, b.buttonOffPressed, b.buttonOnReleased, b.buttonOffReleased) = (Blank("on pressed"), Blank("off pressed"), Blank("on"), Blank("off"));
	}

	static SpriteRenderer Inner(GameObject button)
	{
		var inner = Make("Inner", button).AddComponent<SpriteRenderer>();
		Show(inner.gameObject, () => inner.sprite == null ? "" : inner.sprite.name);
		return inner;
	}
}
