/*
 * Picks up a scene item by adding it to the inventory, recording its name for saving, and
 * destroying it.
 */
using UnityEngine;

public class AddItem : MonoBehaviour {

	public InventarItem thisItem;
	private GameController gc;

	void Start () {
		gc = GameController.Instance;
	}

	public void Add () {
		gc.inventar.Add(thisItem);
		gc.speichern.addDeleteObject(name);
		Destroy(gameObject);
	}
}
