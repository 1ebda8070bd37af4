using UnityEngine;

/// <summary>
/// An outer-ring marker where a chosen marble can jump.
/// </summary>
public class SmallMarble : MonoBehaviour
{
	public SpriteRenderer background;

	// Takes its slot on the ring at normal size; GameManager shows it, tinted, while it is a target.
	public void Init(int place)
	{
		transform.localPosition = Animations.GetCirclePosition(place, GameManager.instance.outerRing.Length);
		transform.localScale = Vector3.one;
	}
}
