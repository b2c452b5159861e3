/*
 * Highlights an Image while the mouse is over it, and plays a sound through the game canvas when
 * that is active, otherwise through the opener canvas.
 */
using UnityEngine;

public class PanelSavedGameColorChanger : MonoBehaviour
{
    GameController gc;
    UnityEngine.UI.Image image;
    Color initialColor;
    public Color color;
    void Start()
    {
        gc = GameController.Instance;
        image = GetComponent<UnityEngine.UI.Image>();
        // The color taken in Start is what OnMouseLeave restores.
        initialColor = image.color;
    }

    public void OnMouseEnter()
    {
        image.color = color;
        if (gc.canvas.activeSelf)
        {
            gc.canvas1.playSound(0);
        }
        else
        {
            gc.canvasOpener.playSound(0);
        }
    }

    public void OnMouseLeave()
    {
        image.color = initialColor;
    }
}
