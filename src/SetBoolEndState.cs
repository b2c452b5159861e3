/*
 * Sets the named animator bool to setB when leaving the attached state.
 */
using UnityEngine;

public class SetBoolEndState : StateMachineBehaviour {

	public string boolName;
	public bool setB;

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetBool(boolName, setB);
	}
}
