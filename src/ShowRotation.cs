/*
 * Each frame prints the z rotation in several forms: local and world Euler angles in degrees, the
 * raw quaternion z component, and the arcsine of the world quaternion z in radians.
 */
using UnityEngine;

public class ShowRotation : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {
        print("z1= " + transform.localEulerAngles.z);
        print("z2= " + transform.rotation.eulerAngles.z);
        print("z3= " + transform.eulerAngles.z);
        print("");
        print("z4= " + transform.localRotation.z);
        print("z5= " + Mathf.Asin(transform.rotation.z));
    }
}
