/*
 * Describes an inventory entry by name, count, category, weight, value, description and effect
 * numbers.
 */
using System;
using UnityEngine;

[Serializable]
public class InventarItem
{
    public string Name;
    public int anzahl;
    public string Kategorie; //equipment, valuable
    public float Gewicht;
    public int Wert;
    public int ReactsTo;
    public string Beschreibung;
    public Sprite Notizbild;
    public AudioClip[] useSound;
    /// <summary>
    /// Groups the following fields under an "Effekte" heading in the inspector.
    /// </summary>
    [Header("Effekte")]
    public int HP;
    public int Poisen;
    public int Schaden;
    public int Reichweite;



    /// <summary>
    /// Only name and count are required; others default, e.g. weight 1 and value 2. Schaden,
    /// Reichweite, Notizbild and useSound keep their field defaults.
    /// </summary>
    public InventarItem(string objectnme, int nzahl, string kategorie = "standard", float gewicht = 1f, int wert = 2, int reactsTo = 0, string beschreibung = "", int hp = 0, int poisen = 0)
    {
        Name = objectnme;
        anzahl = nzahl;
        Kategorie = kategorie;
        Gewicht = gewicht;
        Wert = wert;
        ReactsTo = reactsTo;
        Beschreibung = beschreibung;
        HP = hp;
        Poisen = poisen;
    }

}
