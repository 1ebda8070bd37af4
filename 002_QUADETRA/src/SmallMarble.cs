using UnityEngine;

/// <summary>
/// An outer-ring marker where a chosen marble can jump.
/// </summary>
public class SmallMarble : MonoBehaviour
{
	public SpriteRenderer background;

	public void Init(int place) { } // placeholder: issue [round]
}
