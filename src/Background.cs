using UnityEngine;

/// <summary>
/// Background will make think that the level behind was touched, but cancel current operation
/// </summary>
public class Background : MonoBehaviour {
	void OnMouseDown(){
		//If not animating
		if (!GameManager.animated) {
			//Cancel selection
			GameManager.instance.ReleaseChoice ();
			PowerupManager.instance.Cancel (); //And powerup selection
		}
	}
}
