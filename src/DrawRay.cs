/*
 * Each frame draws a blue debug ray in the editor from RayBone along the down direction of the
 * root transform.
 */
using UnityEngine;

public class DrawRay : MonoBehaviour {
    public Transform RayBone;
    Color color = Color.blue;
    Quaternion iniRot;

    void Start () {
        iniRot = transform.rotation;
    }
	
	void Update () {
        Debug.DrawRay(RayBone.position, -transform.root.transform.up, color);
    }
}
