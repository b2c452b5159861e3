/*
 * Fills a Dropdown with the screen's supported resolutions each time it is enabled, preselects the
 * entry that matches the current resolution, and applies whichever entry is chosen when the value
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class getScreenResolutions : MonoBehaviour
{
    Dropdown dropdown;

    public Resolution[] resolutions;
    int i = 0;
    int index = 0;

    public GameObject fullScreen;

    List<string> aufloesungsTexte = new List<string>();

    void OnEnable()
    {
        aufloesungsTexte.Clear();

        dropdown = GetComponent<Dropdown>();

        string screenResolution = Screen.currentResolution.ToString();
        resolutions = Screen.resolutions;

        index = i = 0;

        foreach (Resolution res in resolutions)
        {
            string s = res.ToString();
            aufloesungsTexte.Add(res.ToString());
            // The last seven characters of each string are cut off before comparing, so that tail
            // is ignored. The last matching entry wins, and index stays 0 if nothing matches.
            if (s.Remove(s.Length - 7, 7) == screenResolution.Remove(screenResolution.Length - 7, 7))
            {
                index = i;
            }

            i++;
        }
        print("index " + index + "   Aufl.: " + resolutions[index] + "Current: " + Screen.currentResolution);

        if (aufloesungsTexte.Count > 1)
        {
            dropdown.ClearOptions();
            dropdown.AddOptions(aufloesungsTexte);
        }
        
        dropdown.value = index;
    }

    public void onValueChange()
    {
        // The fullscreen flag comes from the Toggle on fullScreen. The dropdown value is used
        // directly as an index into resolutions.
        Screen.SetResolution(resolutions[dropdown.value].width, resolutions[dropdown.value].height, fullScreen.GetComponent<Toggle>().isOn);
    }

    public void safeResolution()
    {
            Screen.SetResolution(1024, 768, true);
    }
}
