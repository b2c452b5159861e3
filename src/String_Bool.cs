/*
 * Pairs a GameObject name with a flag; SaveData keeps a list of these.
 */
using System;
using UnityEngine;

[Serializable]
public class String_Bool
{
    public string gameobjectName;
    public bool Bool;

    public String_Bool(string name, bool bol)
    {
        gameobjectName = name;
        Bool = bol;

    }

}
