/*
 * Prints a message with this object's name on each collision it enters.
 */
using UnityEngine;
using UnityEngine.UI;

public class SchlagSchaden1 : MonoBehaviour {

    GameObject player;
    Image poisen;
    public int damage;
    void OnCollisionEnter(Collision other)
    {
        print("VERWUNDET" + gameObject.name);
    }

}
