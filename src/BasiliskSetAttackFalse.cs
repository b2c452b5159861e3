/*
 * Clears the animator's "attack" bool whenever a state using this behaviour is entered.
 */
using UnityEngine;

public class BasiliskSetAttackFalse : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("attack", false);
    }
}
