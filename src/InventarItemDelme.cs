/*
 * A serializable record of an object name, a prefab name and a count, whose public fields Unity
 * can show and save.
 */
using System;
using UnityEngine;

[Serializable]
public class InventarItemDelme
{
    public string objectName;
    public string prefabName;
    public int anzahl;

    public InventarItemDelme(string objectnme, string prefabNme, int nzahl)
    {
        objectName = objectnme;
        prefabName = prefabNme;
        anzahl = nzahl;
    }
}
