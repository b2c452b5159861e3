/*
 * Names a list of text entries; the constructor stores the given list by reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class TextBlock
{
    public string Name;
    public List<TextEntry> textEntry;

    public TextBlock(List<TextEntry> text, string name = "Block")
    {
        textEntry = text;
        Name = name;
    }
}
