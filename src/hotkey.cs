/*
 * Binds a numbered slot to an item by name.
 */
using System;
using UnityEngine;

[Serializable]
public class hotkey 
{
    public int Number;
    public string ItemName;

    public hotkey(int number, string itemName)
    {
        Number = number;
        ItemName = itemName;
    }
}
