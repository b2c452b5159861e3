/*
 * Fires Use when the player's selected item matches useItemName, then clears the selection and its
 * hint and removes one of that item from the inventory. Otherwise it shows a hint that a special
 * key is needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UseItem : MonoBehaviour
{
    GameController gc;
    public string useItemName;
    public UnityEvent Use;

    void Start()
    {
        gc = GameController.Instance;
    }

    public void useItem()
    {
        if (gc.playerScript.useItem == useItemName)
        {
            Use.Invoke();
            gc.playerScript.useItem = "";
            gc.hinweisUse.Add("", "",2,0,false);
            gc.inventar.Remove(useItemName,1);
        }
        else
        {
            gc.hinweis1.Add("Hier ist ein spezieller Schlüssel nötig");
        }
    }
}
