/*
 * Each trigger enter activates all direct children and each exit deactivates them. With two
 * colliders inside, the first one to leave already hides them.
 */
using UnityEngine;

public class activateLave : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start () {
		
	}
}
