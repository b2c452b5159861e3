/*
 * Adds itself to each child, tags its own object DeadNPC and removes itself, so the tag spreads
 * through the whole hierarchy.
 */
using UnityEngine;

public class changeTagAllChilds : MonoBehaviour {

	// Use this for initialization
	void Start () {

        foreach (Transform child in transform)
        {
            child.gameObject.AddComponent<changeTagAllChilds>();
        }

        tag = "DeadNPC";

        Destroy(this);
    }
}
