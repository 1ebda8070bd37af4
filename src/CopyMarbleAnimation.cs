/*
 * Animator state hook that tells the Marble on the same object its blink animation has ended.
 */
using UnityEngine;

public class CopyMarbleAnimation : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.gameObject.GetComponent<Marble>().BlinkAnimationEnded();
	}
}
