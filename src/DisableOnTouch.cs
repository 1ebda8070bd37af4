using UnityEngine;

/// <summary>
/// When something touch the screen, disable attached object.
/// </summary>
public class DisableOnTouch : MonoBehaviour {

	void Update () {
		// anyKey also counts mouse buttons, so the first tap or click hides the object.
		if (Input.anyKey){
			gameObject.SetActive (false);
		}
	}
}
