/*
 * Each frame prints other's horizontal angle from this object's forward axis, from -180 to 180
 * degrees, with positive values to its right.
 */
using UnityEngine;

public class RingATrigger : MonoBehaviour {

    public Transform other;

    void Update()
    {
        Vector3 localspace = transform.InverseTransformPoint(other.position);
        // A local offset of (1, 0, 1) gives 45 degrees.
        float angle = Mathf.Atan2(localspace.x, localspace.z) * Mathf.Rad2Deg;
        print("Winkel: " + angle);

    }
}
