/*
 * Lets the player drink from a fountain that heals by its current charge HP and then loses one
 * charge. GiveHP locks the player, and chained coroutines lower the camera half a unit, heal, wait
 * half a second and raise it back. After that the water is made actionable again. Charges return
 * one at a time, the first 15 seconds after the last drink and then every 25 seconds up to MaxHP.
 * Both picto rows and the hint text are updated with each change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Brunnen : MonoBehaviour {

	GameController gc;
	public AudioClip[] brunnengeplätscher;
	public AudioSource plätscher;
	public AudioClip[] schluck;
	public GameObject Trinkwasser;
	public PiktoreiheBrunnen piktoreihe;
	public PiktoreiheBrunnen piktoreihe1;
	Aktion aktion;

	Transform cam;
	public int MaxHP = 15;
	int HP;
	Vector3 ziel;
	Vector3 initPos;
	// Use this for initialization
	void Start () {
		gc = GameController.Instance;
		aktion = Trinkwasser.GetComponent<Aktion>();
		HP = MaxHP;
		plätscher.clip = brunnengeplätscher [Random.Range (0, brunnengeplätscher.Length)];
		plätscher.Play ();
		piktoreihe.UpdatePictos (HP);
		piktoreihe1.UpdatePictos (HP);
		aktion.hinweistext = "Trinken [+" + HP + " HP]";
		cam = Camera.main.transform;
	}

	public void GiveHP(){
		gc.fps.lockCamera = true;
		gc.fps.lockMovement = true;
		ziel = cam.position - Vector3.up/2;
		initPos = cam.position;
		StartCoroutine (runterbeugen());
	}

	/// <summary>
	/// Each call moves the camera one frame's Lerp step toward ziel and restarts itself until
	/// within 0.1 units, so the descent slows near the end.
	/// </summary>
	IEnumerator runterbeugen(){
		cam.position = Vector3.Lerp (cam.position, ziel, Time.deltaTime*2);
		yield return null;
		if (Vector3.Distance (cam.position , ziel) > 0.1f) {
			StartCoroutine (runterbeugen());
		} else {
			gc.playSound (schluck [Random.Range (0, schluck.Length)],1f);
			// Passes the negated charge as damage, e.g. -15 at full charge.
			gc.health.AddDamage (-HP, 0,null);
			HP--;
			if (HP < 0) {
				HP = 0;
			}
			piktoreihe.UpdatePictos (HP);
			piktoreihe1.UpdatePictos (HP);
			aktion.hinweistext = "Trinken [+" + HP + " HP]";
			// Restarts the refill timer so it counts from the latest drink.
			CancelInvoke ("RestoreHealth");
			Invoke ("RestoreHealth", 15);

			StartCoroutine (unten ());
		}

	}

	IEnumerator unten(){
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (hochbeugen());
	}


	IEnumerator hochbeugen(){
		cam.position = Vector3.Lerp (cam.position, initPos, Time.deltaTime*3);
		yield return null;
		if (Vector3.Distance (cam.position , initPos) > 0.01f) {
			StartCoroutine (hochbeugen());
		} else {
			// Snaps to the exact start to remove the remaining offset below 0.01.
			cam.position = initPos;
			gc.fps.lockCamera = false;
			gc.fps.lockMovement = false;
			Trinkwasser.tag = "actionable";
		}

	}



	void RestoreHealth(){
		HP++;
		// With MaxHP 15, going from 14 to 15 schedules another call; that call reaches 16, clamps
		// to 15 and stops.
		if (HP > MaxHP) {
			HP = MaxHP;
			CancelInvoke ("RestoreHealth");
		} else {
			Invoke ("RestoreHealth", 25f);
		}
		piktoreihe.UpdatePictos (HP);
		piktoreihe1.UpdatePictos (HP);
		aktion.hinweistext = "Trinken [+" + HP + " HP]";
	}







}
