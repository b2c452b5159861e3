/*
 * SkelettStart sets the animator's "angesprochen" bool and clears the tag of each listed object.
 * resetState clears the bool and tags them "actionable" again.
 */
using UnityEngine;
public class Froschgehirnrätsel : MonoBehaviour
{
    public Animator animator;
    public GameObject[] aktionObjekts;

    void Start()
    {
    }

    public void SkelettStart()
    {
        animator.SetBool("angesprochen", true);
        foreach (GameObject go in aktionObjekts)
        {
            go.tag = "Untagged";
        }
    }

    public void resetState()
    {
        animator.SetBool("angesprochen", false);
        foreach (GameObject go in aktionObjekts)
        {
            go.tag = "actionable";
        }
    }
}
