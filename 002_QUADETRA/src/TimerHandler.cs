using UnityEngine;

/// <summary>
/// The timed mode's clock.
/// </summary>
public class TimerHandler : MonoBehaviour
{
	public void Enable() { } // placeholder: issue [timed]
	public void Disable() { } // placeholder: issue [timed]
	public void AddBonusTime(int seconds) { } // placeholder: issue [timed]
	public void AddPauseTime(float seconds) { } // placeholder: issue [timed]
}
