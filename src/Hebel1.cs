/*
 * A lever that, when unlocked, swings 40 degrees around its local z axis, fires triggered at the
 * low point and swings back. When locked, it plays a refusal sound and wobbles briefly through a
 * temporary Pendelrotation. The indicator material and light color follow the lock state in Start
 * and in Locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class Hebel1 : MonoBehaviour {

	public bool locked;
	public AudioClip triggerSound, hebelGesperrt;
	public UnityEvent triggered;
	public MeshRenderer mAnzeiger;
	public Material mLock, mOpen;
	public Light light;


	Quaternion initialRot, zielRot;

	/// <summary>
	/// Reset runs in the editor when the component is added or reset. Once the indicator and light
	/// are assigned, it shows the same indicator state as Start.
	/// </summary>
	void Reset () {
		if (!mAnzeiger || !light) return;
		if (locked) {
			mAnzeiger.material = mLock;
		} else {
			mAnzeiger.material = mOpen;
		}
		light.color = mAnzeiger.material.color;
	}
	// Use this for initialization
	void Start () {
		if (locked) {
			mAnzeiger.material = mLock;
		} else {
			mAnzeiger.material = mOpen;
		}
		light.color = mAnzeiger.material.color;
		initialRot = transform.rotation;
		// Multiplying on the right rotates around the lever's own z axis.
		zielRot = initialRot * Quaternion.Euler(0, 0, 40);
	}
	
	public void trigger ()
	{
		if (!locked) {

			AudioSource.PlayClipAtPoint (triggerSound, transform.position);

			StartCoroutine (runterdrehen ());

		} else {

			AudioSource.PlayClipAtPoint (hebelGesperrt, transform.position);

			// A new Pendelrotation is added on each locked trigger and removed after 0.6 seconds.
			Pendelrotation pr = gameObject.AddComponent<Pendelrotation> ();
			pr.Rotationswinkel = new Vector3 (2, 1, 4);
			pr.timeTakenDuringLerp = 0.1f;

			Destroy (pr, 0.6f);

		}
	}
	
	IEnumerator runterdrehen () {
	
		
		// t grows by five times the frame time, so each half of the swing takes about 0.2 seconds.
		for(float t = 0; t < 1; t += Time.deltaTime*5)
        {
            transform.rotation = Quaternion.Lerp(initialRot, zielRot, t);
            yield return null;
        }
		
		// The event fires only after the downward swing has finished.
		triggered.Invoke ();
		StartCoroutine (hochdrehen ());
	}

	IEnumerator hochdrehen () {
		for(float t = 0; t < 1; t += Time.deltaTime*5)
        {
           transform.rotation = Quaternion.Lerp(zielRot, initialRot, t);
            yield return null;
        }
	}
	

	/// <summary>
	/// Locks or unlocks the lever at runtime; the light takes its color from the indicator
	/// material.
	/// </summary>
	public void Locked(bool Lock)
	{
		locked = Lock;
		if (locked) {
			mAnzeiger.material = mLock;
		} else {
			mAnzeiger.material = mOpen;
		}
		light.color = mAnzeiger.material.color;
	}
}
