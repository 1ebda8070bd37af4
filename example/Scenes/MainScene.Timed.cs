// Timed mode in the Main scene: the mode buttons (the timed one with its price), the clock and the cover that
// tells the clock waits for the first touch.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildTimed(GameModeSelect mode, TimerHandler timer, GameObject timeFreeze)
	{
		var classic = Button<GameModeSelect.Choice, ChangeTextColorButton>("PlayClassic", mode.gameObject, "Play classic");
		classic.classic = true;
		classic.transform.localPosition = new Vector3(-250, -100, 0);
		var timed = Button<GameModeSelect.Choice, ChangeTextColorButton>("PlayTimed", mode.gameObject, "Play timed");
		timed.transform.localPosition = new Vector3(250, -100, 0);
		mode.price = Label("Price", timed.gameObject, "$1.99", 0, -60).gameObject;
		timer.transform.localPosition = new Vector3(-400, 800, 0);
		Label("Text", timeFreeze, "The clock starts at your first touch");
		timeFreeze.AddComponent<DisableOnTouch>();
	}
}
