using System;
using UnityEngine;

[Serializable]
public class playerValues
{
    public int stärke;
    public int intelligenz;
    public int wahrnehmung;
    public int glück;
    public int ausdauer;
    public int empathie;

    public int schusswaffen;
    public int giftresistenz;

    //playerValues, die aus dem LVL aufsteigen:
    //state-color  (mp3 Color)
    //koordinaten (mp3 Koordinaten)
    //karte (Karte Update)
    //einsätze (Slots)
    //biometrie (Waffen)
    //waffen
    public playerValues(int Stärke, int Intelligenz, int Wahrnehmung, int Glück, int Ausdauer, int Empathie)
    {
        // Only the six base stats are assigned; schusswaffen and giftresistenz stay zero.
        stärke = Stärke;
        intelligenz = Intelligenz;
        wahrnehmung = Wahrnehmung;
        glück = Glück;
        ausdauer = Ausdauer;
        empathie = Empathie;
    }
}
