/*
 * Activates every direct child when any collider enters the trigger and deactivates them when any
 * collider exits, whatever the collider is.
 */
using UnityEngine;

public class activateKroeten : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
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
}
