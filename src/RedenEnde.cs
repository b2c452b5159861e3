/*
 * Leaving the animator state this behaviour sits on calls callTextChoice on that object's Dialog.
 */
using UnityEngine;

public class RedenEnde : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<Dialog>().callTextChoice();
    }
}
