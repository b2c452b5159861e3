using UnityEngine;

public class ShowAnimatorState1 : MonoBehaviour {

    Animator anim;
    public float animatorState;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (anim != null)
            animatorState = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }
}
