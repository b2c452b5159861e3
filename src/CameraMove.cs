/*
 * Drifts the camera from a random start point at a random height. It moves sideways in a randomly
 * chosen direction and rises or sinks slowly. Every 15 seconds it reverses the vertical direction
 * if it is outside the height range. Only the vertical motion follows later sign changes of speed.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public float speed = 0.2f;
	public float maxHeight = 15f;
	public float minHeight = 1f;

	public Vector3[] startpositions;
	float y;
	float horizontalSpeed;
	// Use this for initialization
	void Start () {
		y = transform.position.y;


		if (Random.Range (0, 2) > 0) {
			speed = -speed; }

		transform.position = startpositions [Random.Range (0, startpositions.Length)];
		horizontalSpeed = speed;
		transform.position = new Vector3 (transform.position.x, Random.Range (minHeight, maxHeight), transform.position.z);
		InvokeRepeating ("checkHeigth", 15, 15);

	}
	
	// Update is called once per frame
	void Update () {
		// Vertical step is a tenth of speed, e.g. 0.02 units per second for speed 0.2.
		y = (speed * 0.1f*Time.deltaTime);
		transform.position += transform.TransformDirection (new Vector3 (horizontalSpeed * Time.deltaTime,y,0));
	}

	void checkHeigth(){
		if (transform.position.y < minHeight || transform.position.y > maxHeight)
			speed = -speed;
	}
}
