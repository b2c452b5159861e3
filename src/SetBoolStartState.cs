/*
 * Sets the named animator bool to set when entering the attached state.
 */
using UnityEngine;

public class SetBoolStartState : StateMachineBehaviour {


		public string boolName;
		public bool set;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			animator.SetBool(boolName, set);
		}


}
