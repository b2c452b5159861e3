/*
 * Two seconds after start, detaches the object to the scene root and removes this component.
 */
using UnityEngine;

public class unlinkMe : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("Unlink", 2);
	}
	
	void Unlink () {
        transform.parent = null;
        Destroy(this);
	}
}
