/*
 * Passes its Item to the canvas detail view when showInventarDetails is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventarDetails : MonoBehaviour {

	GameController gc;
	public InventarItem Item;

	void Start () {
		gc = GameController.Instance;
	}


	public void showInventarDetails(string InvName = "") {
		gc.canvas1.showInventarDetails(Item);
	}
}
