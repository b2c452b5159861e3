using UnityEngine;

public class ShowVelocity : MonoBehaviour {

   Rigidbody rb;
    public Vector3 torque;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
        // Local torque is added every frame, so the spin keeps accelerating while it runs.
        rb.AddRelativeTorque(torque);
    }
}
