/*
 * Tints and swaps sprites on a list of UI images whose first entry is the one this button drives:
 * hovering turns it white, leaving restores normalColor, and clicking marks it as selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    public List<Image> otherButtons;
    public Color normalColor;
    public Color highlightColor;

    public Sprite normalStone, selStone;

    public void onMouseOver()
    {
        otherButtons[0].color = new Color(1, 1, 1, 1);
    }

    public void onMouseExit()
    {
        otherButtons[0].color = normalColor;

    }

    public void onMouseClick()
    {
        otherButtons[0].color = normalColor;
        // Every image is reset to normalStone first, so only the first one ends up with selStone.
        foreach(Image i in otherButtons)
        {
            i.sprite = normalStone;
        }

        otherButtons[0].sprite = selStone;
    }
}
