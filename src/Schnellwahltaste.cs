/*
 * Opens a shortcut-assignment window three levels up the hierarchy for this slot's item, telling
 * it whether a hotkey marker is currently shown.
 */
using UnityEngine;

public class Schnellwahltaste : MonoBehaviour
{
    public GameObject schnellwahlfenster;
    public GameObject hotKeySchnellwahl;
    public InventarItem Item;

    public void showSchnellwahlfenster()
    {
       
        GameObject form = Instantiate(schnellwahlfenster, transform.parent.parent.parent);
        InvShortcut invs = form.GetComponent<InvShortcut>();
        invs.Item = Item;
        invs.hasShortcut = hotKeySchnellwahl.activeSelf;
        form.SetActive(true);
    }
}
