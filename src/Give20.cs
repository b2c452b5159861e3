using UnityEngine;

public class Give20 : MonoBehaviour {

    GameController gc;
    public ShowInventarItems showInventar;
    public TextEntry[] items;

    void Start () {
        gc = GameController.Instance;
    }
	
	
	public void give20 () {
        foreach (TextEntry i in items)
        {
            InventarItem ii = gc.returnInvItem(i.Text, 1);
            // Text names the item, and nextEntry is used as its count.
            ii.anzahl = i.nextEntry;
            gc.inventar.Add(ii);
        }
        // Also adds 100 Taler on every call.
        gc.inventar.Taler.anzahl += 100;

        showInventar.showInventar();
    }
}
