/*
 * Clears the animator's hurt bool as soon as the attached state is entered.
 */
using UnityEngine;

public class scorpHurt : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			animator.SetBool ("hurt", false);

	}
}
