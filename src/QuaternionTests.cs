/*
 * Each frame points the object's forward along target's world position taken as a direction, using
 * world right as the up hint.
 */
using UnityEngine;

public class QuaternionTests : MonoBehaviour {

    public GameObject target;


	void Start () {
		
	}
	
	void Update () {
        transform.rotation = Quaternion.LookRotation(target.transform.position, Vector3.right);
    }
}
