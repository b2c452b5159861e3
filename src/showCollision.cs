/*
 * Prints a console message on every collision this object enters.
 */
using UnityEngine;

public class showCollision : MonoBehaviour {


    void OnCollisionEnter(Collision collision)
    {
        print("Collision");
    }
}
