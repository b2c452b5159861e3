/*
 * Destroys this object's MeshCollider and Rigidbody t seconds after Start.
 */
using UnityEngine;

public class RemoveMCandRB : MonoBehaviour {


    public int t = 5;
    
	void Start () {
        Invoke("Remove", t);
	}

    void Remove()
    {
        Destroy(GetComponent<MeshCollider>());
        Destroy(GetComponent<Rigidbody>());
    }
}
