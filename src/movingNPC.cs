/*
 * Saves one NPC's name, hostility, death state, HP, and position and rotation as separate floats.
 */
using System;
using UnityEngine;

[Serializable]
public class movingNPC
{

    public string NPCname;
    public int feindseelig; //0 freundlich 1 feindlich
    public int dead; //0= lebt, 1= tot
    public int HP;
    public float NPCposX;
    public float NPCposY;
    public float NPCposZ;
    public float NPCrotX;
    public float NPCrotY;
    public float NPCrotZ;

    /// <summary>
    /// Converts both flags to 0 or 1, e.g. feind true and tot omitted give feindseelig 1 and dead
    /// 0.
    /// </summary>
    public movingNPC(string name, bool feind, int hp, float px, float py, float pz, float rx, float ry, float rz, bool tot = false)
    {
        NPCname = name;
        if (feind)
        {
            feindseelig = 1;
        }
        else { feindseelig = 0; }
        if (tot)
        {
            dead = 1;
        }
        else { dead = 0; }
        HP = hp;
        NPCposX = px;
        NPCposY = py;
        NPCposZ = pz;
        NPCrotX = rx;
        NPCrotY = ry;
        NPCrotZ = rz;

    }
}
