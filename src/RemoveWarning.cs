using UnityEngine;

/*
 * Helper to mark [object] as "Remove this during dev" to avoid accidental publish.
*/
public class RemoveWarning : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The warning is logged every time the object starts, so leftover objects show up in the
		// console.
		Debug.LogWarning("[" + gameObject.name + "] should be removed before publish!");
	}
}
