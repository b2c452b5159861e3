/*
 * Dialog that binds an inventory item to a number hotkey, keeping keySperre set on the player
 * script while it lives. OnGUI reads the next key press: Escape cancels, D clears every stored
 * binding, and digits 1–9 assign the item unless that number is already taken. Bindings are kept
 * both in the player's hotkeys list and in PlayerPrefs, keyed by the digit and holding the item
 * name. Each exit clears keySperre and destroys the dialog, and every exit that changes bindings
 * also refreshes the inventory view.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvShortcut : MonoBehaviour {

	KeyCode key;
	public InventarItem Item;
	GameController gc;
	public Text text;
	public bool hasShortcut;

	void Start() {
		gc = GameController.Instance;
		gc.playerScript.keySperre = true;
		transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("Inventar/"+Item.Name, typeof(Sprite)) as Sprite;
		transform.GetChild(0).GetChild(2).gameObject.SetActive(hasShortcut);
	}

	void OnGUI() {
		if (Event.current.isKey && Event.current.type == EventType.KeyDown) {
			key = Event.current.keyCode;

			// Abbruch durch Escape gewollt
			if (key == KeyCode.Escape) {
				gc.playerScript.keySperre = false;
				Destroy(gameObject);
			}

			if (key == KeyCode.D) {
				for (int counter = 0; counter < 11; counter++) {
					// Binding keys are the strings "0" to "10".
					PlayerPrefs.DeleteKey(counter.ToString());
					print(counter);
				}
				gc.playerScript.hotkeys.Clear();
				gc.canvas1.showInventarItems.showInventar();
				gc.playerScript.keySperre = false;
				Destroy(gameObject);
			}
			int nummer;
			// The digit is the last character of the KeyCode name, so Alpha5 and Keypad5 both give
			// 5. D and Escape end in a letter and fail the parse.
			if (int.TryParse(key.ToString().Substring(key.ToString().Length - 1), out nummer) && nummer > 0 && nummer < 10) {
				if (vergebenNumber(nummer)) {
					text.text = nummer.ToString() +" bereits vergeben";
				} else {
					// If the item already has a number, its old PlayerPrefs entry is deleted and
					// the list entry is replaced in place, so each item keeps a single binding.
					int hotkeyIndex = vergebenName(Item.Name);
					print(hotkeyIndex +" Itemname "+Item.Name);
					if (hotkeyIndex == -1)
						gc.playerScript.hotkeys.Add (new hotkey (nummer, Item.Name));
					else {
						PlayerPrefs.DeleteKey(gc.playerScript.hotkeys[hotkeyIndex].Number.ToString());
						print("Shortkey löschen: "+ gc.playerScript.hotkeys[hotkeyIndex].Number.ToString());
						gc.playerScript.hotkeys[hotkeyIndex] =  new hotkey (nummer, Item.Name);
					}
					PlayerPrefs.SetString(nummer.ToString(), Item.Name);
					gc.playerScript.keySperre = false;
					gc.canvas1.playSound(2);
					gc.canvas1.showInventarItems.showInventar();
					gc.playerScript.keySperre = false;
					Destroy(gameObject);
				}
			}
		}
	}
		
	public void unbindShortcut() {
		int hotkeyIndex = vergebenName(Item.Name);
		gc.playerScript.hotkeys.RemoveAt (hotkeyIndex);
		PlayerPrefs.DeleteKey(getShortcutbyName(Item.Name).ToString());
		gc.canvas1.showInventarItems.showInventar();
		gc.playerScript.keySperre = false;
		Destroy(gameObject);
	}
		
	bool vergebenNumber(int number) {
		foreach (hotkey eintrag in gc.playerScript.hotkeys)
			if (eintrag.Number == number)
				return true;
		return false;
	}

	int vergebenName(string Name) {
		int counter = 0;
		foreach (hotkey eintrag in gc.playerScript.hotkeys) {
			// Compares only the text before the first '|', so stored names with a suffix still
			// match the plain item name.
			if (eintrag.ItemName.Split('|')[0] == Name)
				return counter;
			counter++;
		}
		return -1;
	}

	int getShortcutbyName(string Name) {
		// Scans saved keys "0" to "10" and returns 0 when none of them names the item.
		for (int counter = 0; counter < 11; counter++) {
			if (PlayerPrefs.HasKey(counter.ToString())) {
				string[] teile = PlayerPrefs.GetString (counter.ToString ()).Split ('|');
				if (Name == teile[0])
					return counter;
			}
		}
		return 0;
	}
}
