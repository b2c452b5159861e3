/*
 * Sets the player image to the sprite in skins whose name matches the given skin name, and sets
 * the name label. With no match the image keeps its sprite; with several matches the last one
 * wins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class setPlayerSettingsafterLoad : MonoBehaviour
{
    public Image playerSkin;
    public Text playerName;
    public List<Sprite> skins;

    public void setFPSsettings(string playerskin, string playername)
    {
        foreach (Sprite skin in skins)
        {
            if (playerskin == skin.name)
            {
                playerSkin.sprite = skin;
            }
        }
        playerName.text = playername;
    }
}
