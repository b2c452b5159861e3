/*
 * Pressing N stops and M plays the ParticleSystem on this object, which is looked up on each
 * press, and the key is printed.
 */
using UnityEngine;

public class ParticleSystemControll : MonoBehaviour {

	void Start () {
		
	}
	
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.N))
        {
            GetComponent<ParticleSystem>().Stop();
            print("N");
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            GetComponent<ParticleSystem>().Play();
            print("M");
        }
    }
}
