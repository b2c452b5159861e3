using UnityEngine;

public class MoveLateUpdate : MonoBehaviour {
    public GameObject boneToRotate;

	// Update is called once per frame
	void LateUpdate () {

        // Turns 100 degrees per second about local x, after animation, in LateUpdate.
        boneToRotate.transform.Rotate(Time.deltaTime * 100f, 0f, 0f);
    }
}
