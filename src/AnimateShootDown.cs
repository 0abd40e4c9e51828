using UnityEngine;

public class AnimateShootDown : StateMachineBehaviour
{
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Runs on each exit, so transitions checking "state" then see 115.
		animator.SetInteger("state", 115);
	}
}
