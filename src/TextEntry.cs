/*
 * One dialogue line with the index and kind of what follows and a locked flag; the mp3option
 * argument becomes nextEntry.
 */
using System;
using UnityEngine;

[Serializable]
public class TextEntry
{
    public string Text;
    public int nextEntry;
    public string nextKind;
    public bool gesperrt;

    public TextEntry(string text, int mp3option, string nextkind = "a", bool Gesperrt = false)
    {
        Text = text;
        nextEntry = mp3option;
        nextKind = nextkind;
        gesperrt = Gesperrt;
    }

}
