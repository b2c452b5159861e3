/*
 * Captures one key press to rebind the control named by the sender object. It applies the key to
 * the matching player component, saves it in PlayerPrefs under the sender's name, updates the
 * sender button's label and width, and then closes. getSender must be called before enabling,
 * because OnEnable reads sender.name.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeySelectorControlls : MonoBehaviour {

	public bool Opener;
	public GameObject sender;
	KeyCode key;
	Player player;

	void Awake() {
		player = GameController.Instance.playerScript;
	}

	public void getSender(GameObject Sender) {
		sender = Sender;
	}

	void OnEnable () {
		transform.GetChild(1).GetComponent<Text>().text = sender.name;
		player.keySperre = true;
	}

	void OnGUI() {
		// Escape is skipped, so it cannot be bound and pressing it leaves the overlay open.
		if (Event.current.isKey && Event.current.type == EventType.KeyDown && Event.current.keyCode != KeyCode.Escape) {
			Debug.Log("DL Keyname is: "+Event.current.keyCode);

			key = Event.current.keyCode;
			if (sender.name =="actionKey")
				player.gameObject.transform.GetChild(0).GetComponent<raycast>().actionKey = key;
			
			if (sender.name =="menueKey") 
				player.menueKey = key;
			
			if (sender.name =="jumpKey") 
				player.gameObject.GetComponent<PlayerFPSController>().jumpButton  = key;

			if (sender.name =="runKey") 
				player.gameObject.GetComponent<PlayerFPSController>().sprintButton  = key;

			if (sender.name =="crouchKey") 
				player.gameObject.GetComponent<PlayerFPSController>().crouchButton  = key;
			
			// Shortcut's  sichern
			PlayerPrefs.SetString(sender.name, key.ToString());

			// When Opener is set, no confirmation sound plays.
			if(!Opener) transform.root.GetComponent<Canvas1>().playSound(3);
			
			// Steuerung in Optionen anpassen
			sender.transform.GetChild(0).GetComponent<Text>().text = key.ToString();
			// Button width is 11 per character plus 9, so "Space" gives 64.
			sender.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(key.ToString().Length*11 + 9, 21);

			gameObject.SetActive (false);
		}
	}

	void OnDisable() {
		// Releases the key lock set in OnEnable, however the overlay closes.
		player.keySperre = false;
	}
}
