/*
 * Lets keys drive a particle system while they are held or pressed. Holding A stops it, holding S
 * plays it, PageDown sets the emission rate to 40, and PageUp doubles the current constant rate.
 */
using UnityEngine;

public class ControllParticles : MonoBehaviour {

    public ParticleSystem system;
    public ParticleSystem.EmissionModule emission;
    float rate = 300f;
    Rigidbody rb;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        emission = system.emission;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.A))
        {
            system.Stop();
        }
        if (Input.GetKey(KeyCode.S))
        {
            system.Play();
        }
        if (Input.GetKeyDown(KeyCode.PageDown))
        {
            emission.rateOverTime = 40;
        }
        if (Input.GetKeyDown(KeyCode.PageUp))
        {
            // Only the constant value is read, so repeated presses after PageDown give 80, then
            // 160, and so on.
            emission.rateOverTime = emission.rateOverTime.constant * 2;
        }
    }
}
