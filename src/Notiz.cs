/*
 * Displays one note from the inventory's note list with its page count and optional picture, and
 * lets the player page through or delete notes. All three methods share the index i. setNotiz must
 * come first, because it also fetches the controller the others use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Notiz : MonoBehaviour
{
    public Text text;
    public Text NumerischeAnzeige;
    public Image image;

    public AudioClip blätterSound;
    int i = 0;
    GameController gc;
    public void setNotiz(int index)
    {
        gc = GameController.Instance;
        i = index;
        // Shows a one-based count, e.g. index 0 of 3 notes gives 1 / 3.
        NumerischeAnzeige.text = (index + 1).ToString() + " / " + gc.inventar.Notizen.Count.ToString();
        // Every lfe in the stored text becomes a line break.
        text.text = gc.inventar.Notizen[index].Text.Replace("lfe", "\n");
        image.sprite = gc.inventar.Notizen[index].Bild;
        if (gc.inventar.Notizen[index].Bild != null)
        {
            image.gameObject.SetActive(true);
            image.sprite = gc.inventar.Notizen[index].Bild;

        }
        else
        {
            image.gameObject.SetActive(false);
        }
    }

    public void NotizLöschen()
    {
        // Removes the note and one Notiz item from the inventory. After deleting the last note the
        // index steps back by one. When no notes remain, the view closes and the panel two levels
        // above the item list opens again.
        gc.inventar.Notizen.RemoveAt(i);
        gc.inventar.Remove("Notiz");
        if (i >= gc.inventar.Notizen.Count)
        {
            i--;
        }
        if (gc.inventar.Notizen.Count > 0)
        {

            setNotiz(i);
        }
        else
        {
            gameObject.SetActive(false);
            image.gameObject.SetActive(false);
            gc.hinweis1.Add("Keine weiteren Notizen vorhanden");
            gc.canvas1.showInventarItems.gameObject.transform.parent.parent.gameObject.SetActive(true);
        }
    }

    public void blättern(int aufab)
    {
        // Steps that would leave the list are ignored, without sound.
        if (i + aufab < 0 || i + aufab >= gc.inventar.Notizen.Count) return;
        i += aufab;
        gc.playSound(blätterSound, 0.5f);
        setNotiz(i);
    }
}
