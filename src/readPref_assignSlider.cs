/*
 * Loads a saved float from PlayerPrefs into the Slider on enable, and leaves the slider unchanged
 * when no value is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class readPref_assignSlider : MonoBehaviour
{
    public string PlayprefsName;

    void OnEnable()
    {
        if (PlayerPrefs.HasKey(PlayprefsName))
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat(PlayprefsName);
        }

    }
}
