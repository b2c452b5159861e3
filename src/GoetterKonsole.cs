/*
 * Opens a console once the player uses the Trinität key on it: it sets verschieben1.aendern,
 * removes the key and its own interaction components, and clears the hints. With any other item it
 * shows a hint that a special key is needed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public class GoetterKonsole : MonoBehaviour {

	GameController gc;

	public Aktion aktion;
	public Verschieben1 verschieben1;
	public GameObject trinität;
	GameObject player;
	public Player playerScript;
	public Inventar inventar;

	void Start()
	{
		gc = GameController.Instance;
	}

	/// <summary>
	/// Gives the same result as a successful use in Update, but can be called from elsewhere
	/// without checking useItem.
	/// </summary>
	public void aktivateGötter()
	{
		verschieben1.aendern = true;
		Destroy(aktion);
		Destroy(this);
		gameObject.tag = "Untagged";
		inventar.Remove("Schlüssel der Trinität");
		gc.playerScript.useItem = "";
		gc.hinweis1.Add("","",2,0,false);
		playerScript.canvas1.hinweisUse.Add("","",2,0,false);
	}
	void Update ()
	{
		// aktion.aktion is a one-shot flag, reset here so that each interaction is handled only
		// once.
		if (aktion.aktion) {
			aktion.aktion = false;

			if (playerScript.useItem == "Schlüssel der Trinität") {
				verschieben1.aendern = true;
				Destroy (aktion);
				// Destroying both components ends all further checks on this object.
				Destroy (this);
				gameObject.tag = "Untagged";
				inventar.Remove ("Schlüssel der Trinität");
				gc.playerScript.useItem = "";
				gc.hinweis.Add ("", "", 2, 0, false);
				gc.canvas1.hinweisUse.Add ("", "", 2, 0, false);
			} else {
				gc.hinweis1.Add ("Hier ist ein spezieller Schlüssel nötig", "", 2, 0, false);
			}
		}
	}
}
