/*
 * start and end set the animator's active bool to true and false.
 */
using UnityEngine;

public class Riesenschlange : MonoBehaviour
{
    public Animator animator;

    public void start()
    {
        animator.SetBool("active",true);
    }
    public void end()
    {
        animator.SetBool("active", false); 
    }
}
