/*
 * Picks random X and Z pushes every five seconds, first after five; until then both are zero.
 * Update applies them each frame as torque and force to rb.
 */
using UnityEngine;

public class addTorque : MonoBehaviour {

    public Rigidbody rb;
    float schubX;
    float schubZ;

    void Start () {

      InvokeRepeating("setNewTorqueForce", 5, 5);
    }

  void Update()
    {
        rb.AddTorque(new Vector3(schubX/2,schubX,schubZ/2));

        rb.AddForce(new Vector3(schubX, 0, schubZ));
    }

    void setNewTorqueForce()
    {
        schubX = Random.Range(-0.15F, 0.15F);
        schubZ = Random.Range(-0.1F, 0.1F);
    }
}
