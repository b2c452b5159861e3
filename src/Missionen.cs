/*
 * Stores one mission's text and whether it has been started and completed.
 */
using System;
using UnityEngine;



[Serializable]
public class Missionen
{
    public string missionstext;
    public bool gestartet;
    public bool erledigt;

    public Missionen()
    {

    }

}
