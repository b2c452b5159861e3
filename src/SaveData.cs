/*
 * Collects the contents of a save: scene, player name, skin, position, rotation, health and other
 * stats, and the experience bar. It also holds inventory, notes, money, changed and deleted
 * objects, object flags, moving NPCs and progress values.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class SaveData
{
    public string Szenenname;
    public string Spielername;
    public string Playerskin;
    /// <summary>
    /// Stored as separate floats rather than Vector3 values.
    /// </summary>
    public float PlayerposX, PlayerposY, PlayerposZ;
    public float PlayerRotX, PlayerRotY, PlayerRotZ;
    public float PlayerHP;
    public float PlayerTP;
    public float PlayerVergiftung;
    public float PlayTime;

    public float EP_SliderMin;
    public float EP_SliderMax;
    public float EP_SliderValue;
    public int playerLVL;

    public List<TextEntry> Inv;
    public List<StringString> Notizen;
    public int Taler;
    public List<TransformObjects> transformObjects;
    public List<string> toDelete;
    public List<String_Bool> stringBool;
    public List<movingNPC> movingNPCs;
    public int InvSlotGröße;
    public int gameLevel;

    public int GoetterRaetsel;
}
