/*
 * Handles one of a pair of doors that each take an eye item from the inventory. steckeHeket
 * removes the item, shows and moves the socketed eye, and untags this door. The untagged state is
 * how each door marks that its eye is placed. Only when the other door is already untagged does
 * the call schedule, at 3.7, 5 and 10 seconds, the door animations, the experience reward and the
 * unlocking of both doors. Each time the object is enabled, a delayed check restores the solved
 * state if both eyes are already active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AugeDerHeket : MonoBehaviour {

	GameController gc;
	public GameObject otherDoor;
	public Animator anim;
	public GameObject AugederHeket;
	public AudioClip HeketStecksound;


	public UnityEvent Heketgeloesst;
	public UnityEvent gelößtLoad;

	public int ep = 43;



	void Start(){
	gc =GameController.Instance;

	}

	void OnEnable(){
		Invoke("checkIfgelößt",1f);
	}



	/// <summary>
	/// Also clears the player's selected item and the use hint. Without the item it shows a hint
	/// and plays voice note 0 instead.
	/// </summary>
	public void steckeHeket(){

		if(gc.inventar.InvExists("Auge der Heket")){
		this.tag = "Untagged";
			AugederHeket.SetActive (true); 
			AugederHeket.GetComponent<MoveItemToDestination> ().Move ();
			gc.inventar.Remove ("Auge der Heket", 1,null);
			gc.playerScript.useItem = "";
			gc.hinweisUse.Add ("", "", 2f, 0);
			if (otherDoor.tag == "Untagged") {
				Invoke ("starteTuerenAnim", 3.7f);
				Invoke ("GiveEP", 5f);
				Invoke ("OeffneTuer", 10f);
			}
		} else {
			gc.hinweis1.Add ("Hier ist ein spezieller Schlüssel nötig", "", 2f, 0);
			gc.voiceNote (0);
		}
	}


	void starteTuerenAnim(){
		anim.enabled = true;
		otherDoor.transform.parent.GetComponent<Animator> ().enabled = true;

	}

	void GiveEP(){
		gc.canvas1.ep.Add (ep);
	}

	void OeffneTuer(){
		Tuer thisTuer = transform.parent.GetComponent<Tuer> ();
		thisTuer.passenderSchlüssel = "";
		thisTuer.unlockDoor ();

		Tuer otherTuer = otherDoor.transform.parent.GetComponent<Tuer> ();
		otherTuer.passenderSchlüssel = "";
		otherTuer.unlockDoor ();
		Heketgeloesst.Invoke ();
	}

	/// <summary>
	/// Adds a count of 2 so that each door's call can remove one. The other door runs first and
	/// sees this door still tagged, so it schedules nothing. This door's call then finds the other
	/// door untagged and schedules the opening.
	/// </summary>
	public void forceOpenHeket(){
		gc.inventar.Add(new InventarItem ("Auge der Heket",2,"standard",1,2 ));
		gc.playerScript.useItem = "Auge der Heket";
		otherDoor.GetComponent<AugeDerHeket> ().steckeHeket ();
		// Set again because the other door's steckeHeket has just cleared useItem.
		gc.playerScript.useItem = "Auge der Heket";
		steckeHeket ();
	}

	void checkIfgelößt(){
		print ("checkHeketgelösst");
		// Requires both eye objects to be active, which holds only after both doors were used.
		if (AugederHeket.activeSelf == true && otherDoor.GetComponent<AugeDerHeket>().AugederHeket.activeSelf == true) {

			print("Heketgelösst");
			gelößtLoad.Invoke ();
			anim.enabled = true;
			// A speed of 100 makes the door animation reach its end almost at once.
			anim.speed = 100;
			// Destroys only this component, so the check cannot run again; the door object stays.
			Destroy (this);		
		}
	}
}
