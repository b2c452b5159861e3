using UnityEngine;

public class Bounds : MonoBehaviour {
	public GameObject boundObject;
	Renderer renderer;
	// Use this for initialization
	void Start () {
		renderer = GetComponent<Renderer> ();

	}
	
	// Update is called once per frame
	void Update () {
		// Each frame the marker object copies the renderer's world-space box, both its center and
		// its size.
		boundObject.transform.position = renderer.bounds.center;
		boundObject.transform.localScale = renderer.bounds.size;
	}
}
