/*
 * Moves the object either with one physics impulse at start or by steady translation in each
 * physics step.
 */
using UnityEngine;

public class AddForce : MonoBehaviour {

	public bool Physik;

	[Header("Physik")]
	public Vector3 force;
	[Header("Transform")]
	public Vector3 movement;

	void Start () {
		if (Physik)
		{
			GetComponent<Rigidbody>().AddForce(force);
			// Removing the component ends its FixedUpdate, so the force is applied only once.
			Destroy(this);
		}
	}

	void FixedUpdate()
	{
		if (!Physik)
		{
			transform.Translate(movement * Time.deltaTime);
		}
	}
}
