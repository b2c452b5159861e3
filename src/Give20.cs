/*
 * give20 adds one inventory item per TextEntry, named by its Text with its count taken from
 * nextEntry. It then adds 100 to the Taler count and refreshes the inventory view.
 */
using UnityEngine;

public class Give20 : MonoBehaviour {

    GameController gc;
    public ShowInventarItems showInventar;
    public TextEntry[] items;

    void Start () {
        gc = GameController.Instance;
    }
	
	
	public void give20 () {
        foreach (TextEntry eintrag in items)
        {
            InventarItem item = gc.returnInvItem(eintrag.Text, 1);
            item.anzahl = eintrag.nextEntry;
            gc.inventar.Add(item);
        }
        gc.inventar.Taler.anzahl += 100;

        showInventar.showInventar();
    }
}
