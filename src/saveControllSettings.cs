using UnityEngine;
using UnityEngine.UI;

public class saveControllSettings : MonoBehaviour
{
    public Slider mouseSensitivity;

    public void setSettings()
    {
        float mouseSens = mouseSensitivity.value;
        // Saved for later sessions and applied to the live controller at once.
        PlayerPrefs.SetFloat("mouseSensitivity", mouseSens);

        GameObject p = transform.root.gameObject;
        // A root named "Canvas" must carry Canvas1. Any other root must carry CanvasOpener.
        if (p.name == "Canvas")
        {
            p.GetComponent<Canvas1>().player.GetComponent<PlayerFPSController>().mouseSensitivity = mouseSens;
        }
        else
        {
            p.GetComponent<CanvasOpener>().player.GetComponent<PlayerFPSController>().mouseSensitivity = mouseSens;
        }
    }
}
