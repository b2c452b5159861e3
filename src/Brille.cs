/*
 * Toggles this object's mesh renderer each time the static Inventar.Brilleauf event fires. It
 * subscribes at start and unsubscribes on destroy.
 */
using UnityEngine;

public class Brille : MonoBehaviour {

	MeshRenderer meshRenderer;
	// Use this for initialization
	void Start () {
		Inventar.Brilleauf += brilleAuf;
		meshRenderer = GetComponent<MeshRenderer> ();
	}

	void OnDestroy () {
		Inventar.Brilleauf -= brilleAuf;
	}


	private void brilleAuf(Inventar inventar){
		if (meshRenderer) {
			meshRenderer.enabled = !meshRenderer.enabled;
		}
	}
}
