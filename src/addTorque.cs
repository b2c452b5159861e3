using UnityEngine;

public class addTorque : MonoBehaviour {

    public Rigidbody rb;
    float f;
    float f1;

    void Start () {

      // Both values stay zero for the first 5 s. They are applied every frame, so the push grows
      // with frame rate.
      InvokeRepeating("setNewTorqueForce", 5, 5);
    }

  void Update()
    {
        rb.AddTorque(new Vector3(f/2,f,f1/2));

        rb.AddForce(new Vector3(f, 0, f1));
    }

    void setNewTorqueForce()
    {
        f = Random.Range(-0.15F, 0.15F);
        f1 = Random.Range(-0.1F, 0.1F);
    }
}
