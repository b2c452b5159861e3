/*
 * Stores the mouse sensitivity from the slider in PlayerPrefs and applies it straight to the
 * player's FPS controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class saveControllSettings : MonoBehaviour
{
    public Slider mouseSensitivity;

    public void setSettings()
    {
        float mouseSens = mouseSensitivity.value;
        PlayerPrefs.SetFloat("mouseSensitivity", mouseSens);

        GameObject root = transform.root.gameObject;
        // A root named Canvas is expected to carry Canvas1, and any other root a CanvasOpener;
        // both provide the player object.
        if (root.name == "Canvas")
        {
            root.GetComponent<Canvas1>().player.GetComponent<PlayerFPSController>().mouseSensitivity = mouseSens;
        }
        else
        {
            root.GetComponent<CanvasOpener>().player.GetComponent<PlayerFPSController>().mouseSensitivity = mouseSens;
        }
    }
}
