/*
 * While the animator is in the attached state, enables the Kopfdrehung component on the first
 * child of children 1 and 3, and disables both on exit. Both calls need those children and
 * components to exist.
 */
using UnityEngine;

public class MusikFroschIdle : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.gameObject.transform.GetChild (1).transform.GetChild (0).GetComponent<Kopfdrehung> ().enabled = true;
		animator.gameObject.transform.GetChild (3).transform.GetChild (0).GetComponent<Kopfdrehung> ().enabled = true;

	}

	void callme(){
		
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.gameObject.transform.GetChild (1).transform.GetChild (0).GetComponent<Kopfdrehung> ().enabled = false;
		animator.gameObject.transform.GetChild (3).transform.GetChild (0).GetComponent<Kopfdrehung> ().enabled = false;

	}

}
