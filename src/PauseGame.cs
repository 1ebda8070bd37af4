/*
 * Stops game time while this object is enabled and sets timeScale back to 1 when it is disabled.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
	void OnEnable() 
	{
		Time.timeScale = 0;
	}

	void OnDisable() 
	{
		Time.timeScale = 1;
	}
}
