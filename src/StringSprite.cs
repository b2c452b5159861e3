/*
 * Pairs a text with a sprite; both default to empty and null.
 */
using System;
using UnityEngine;

[Serializable]
public class StringSprite
{
    public string Text;
    public Sprite Bild;

    public StringSprite(string text = "", Sprite bild = null)
    {
        Text = text;
        Bild = bild;
    }

}
