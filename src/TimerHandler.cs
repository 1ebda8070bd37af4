using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The timed mode's clock: counts down from the round's first touch, gains the bonus and paused time, and at
/// zero ends the game.
/// </summary>
[RequireComponent(typeof(Text))]
public class TimerHandler : MonoBehaviour
{
	public float startTime = 60;
	float left;

	public void Enable()
	{
		left = startTime;
		Show();
		gameObject.SetActive(true);
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void AddBonusTime(int seconds)
	{
		left += seconds;
	}

	public void AddPauseTime(float seconds)
	{
		left += seconds;
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm.zeroTouches)
		{
			if (!Input.anyKey)
				return;
			gm.zeroTouches = false;
		}
		if (gm.gameOver.gameObject.activeSelf)
			return;
		left -= Time.deltaTime;
		Show();
		// The restart dialog's time is given back when it closes, so the clock ends nothing while it is open.
		// EndGame refuses while orbs move; then it is tried again next frame.
		if (left <= 0 && !gm.restartDialog.activeSelf)
			gm.EndGame();
	}

	void Show()
	{
		GetComponent<Text>().text = Mathf.CeilToInt(Mathf.Max(left, 0)).ToString();
	}
}
