/*
 * Pairs a text with an image name as plain strings; SaveData keeps notes this way.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class StringString
{
    public string Text;
    public string Bildname;

    public StringString(string text = "", string bild = "")
    {
        Text = text;
        Bildname = bild;
    }
}
