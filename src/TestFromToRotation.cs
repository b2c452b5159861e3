/*
 * Draws the object's local axes in cyan and the world axes in red, each half a unit long. It also
 * sets the object upright on any surface found within half a unit below it.
 */
using UnityEngine;

public class TestFromToRotation : MonoBehaviour {

    bool a, b, c;

    Quaternion initialRot;
    Vector3 startPosition;

    void Start () {
        initialRot = transform.rotation;
        startPosition = transform.position; 
        print(startPosition);
    }
	
	void Update () {

        Debug.DrawRay(transform.position, transform.up * 0.5f, Color.cyan);
        Debug.DrawRay(transform.position, -transform.up * 0.5f, Color.cyan);
        Debug.DrawRay(transform.position, transform.forward * 0.5f, Color.cyan);
        Debug.DrawRay(transform.position, -transform.forward * 0.5f, Color.cyan);
        Debug.DrawRay(transform.position, transform.right * 0.5f, Color.cyan);
        Debug.DrawRay(transform.position, -transform.right * 0.5f, Color.cyan);

        Debug.DrawRay(transform.position, Vector3.up * 0.5f, Color.red);
        Debug.DrawRay(transform.position, Vector3.down * 0.5f, Color.red);
        Debug.DrawRay(transform.position, Vector3.right * 0.5f, Color.red);
        Debug.DrawRay(transform.position, Vector3.left * 0.5f, Color.red);
        Debug.DrawRay(transform.position, Vector3.forward * 0.5f, Color.red);
        Debug.DrawRay(transform.position, Vector3.back * 0.5f, Color.red);



        RaycastHit hit;
        // The ray follows the object's own down, so after tilting it keeps pointing into the
        // surface. With no hit, the rotation is left as it is.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 0.5f))
        {
            // The whole rotation is replaced, so any earlier yaw is dropped. World up is mapped
            // onto the normal: a 30-degree slope tilts the object by 30 degrees, and flat ground
            // gives identity.
            transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
        }

    }
}
