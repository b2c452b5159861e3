/*
 * Enables or disables this menu entry depending on whether any .krok save files exist in the
 * Savegame folder beside the data folder.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


//disablen von Buttons falls keine Savegames vorhanden sind 
public class checkforSavegames : MonoBehaviour
{

    public Material disabledMaterial;
    public Material enabledMaterial;

    /// <summary>
    /// Checked on every enable, so the button reflects saves made since it was last shown. A
    /// missing folder is treated the same as an empty one.
    /// </summary>
    private void OnEnable()
    {
        if (!Directory.Exists(Path.GetDirectoryName(Application.dataPath) + "/Savegame/"))
        {
            disableButton();
            return;
        }
   
        // Only .krok files directly in the folder are counted, not files in subfolders.
        var savegames = Directory.GetFiles(Path.GetDirectoryName(Application.dataPath) + "/Savegame/", "*.krok");  //Nur dateien im Stammverzeichnis abholen
        if (savegames.Length == 0) //Keine Dateien vorhanden
        {
            disableButton();
        }
        else 
        {
            enableButton();
        }
    }
    
    /// <summary>
    /// Each of EventTrigger, Text and Button is optional, and only the components that are present
    /// are switched. enableButton mirrors this with the enabled material.
    /// </summary>
    void disableButton()
    {
        EventTrigger trigger = GetComponent<EventTrigger>();
        if (trigger)
        {
            trigger.enabled = false;
        }
        Text text = GetComponent<Text>();
        if (text)
        {
            text.material = disabledMaterial;//Wird deaktiviert
        }
        Button button = GetComponent<Button>();
        if (button)
        {
            button.interactable = false;
        }
    }

    void enableButton()
    {
        EventTrigger trigger = GetComponent<EventTrigger>();
        if (trigger)
        {
            trigger.enabled = true;

        }
        Text text = GetComponent<Text>();
        if (text)
        {
            text.material = enabledMaterial;//Wird aktiviert
        }
        Button button = GetComponent<Button>();
        if (button)
        {
            button.interactable = true;

        }
    }
}
