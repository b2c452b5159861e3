/*
 * Loads and saves the options menu. On enable it restores the compass alpha, FPS toggle and
 * brightness from PlayerPrefs. setSettings stores every control, then applies the chosen
 * resolution and quality level: the quality and resolution labels, both toggles, brightness,
 * screenshot multiplier, two RGBA colour slider sets and compass alpha. Booleans are kept as the
 * ints 1 and 0 through i2b and b2i.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGameSettings : MonoBehaviour
{
    public Text quali;
    public Text res;

    public Toggle showFPS;
    public Toggle fullScreen;

    public GameObject Admin;
    public GameObject screenshotMulti;
    public Slider KompassAlpha;


    public Slider helligkeit;
    //3|3|3|1
    public Slider[] farbsliderTitel;

    //8|2|2|1
    public Slider[] farbsliderContent;



    private void OnEnable()
    {
        getSettings();
    }

    private void getSettings()
    {
        // Only these three values are restored; the colour sliders, quality, resolution and
        // fullscreen toggle keep their scene values when the menu opens.
        if (PlayerPrefs.HasKey("kompassAlpha"))
        {
            KompassAlpha.value = PlayerPrefs.GetFloat("kompassAlpha");
        }
        if (PlayerPrefs.HasKey("showFPS"))
        {
            // Exactly 1 reads as on; 0 or any other stored value reads as off.
            showFPS.isOn = i2b(PlayerPrefs.GetInt("showFPS"));

        }
       
        if (PlayerPrefs.HasKey("helligkeit"))
        {
            helligkeit.value = PlayerPrefs.GetFloat("helligkeit");
        }

    }

    public void setSettings()
    {
        int multi = (int)screenshotMulti.GetComponent<Slider>().value;
        // Quality and resolution are stored as the visible label text, while the settings applied
        // below come from the parent dropdowns' indices.
        PlayerPrefs.SetString("quali", quali.text);
        PlayerPrefs.SetString("res", res.text);
        PlayerPrefs.SetInt("showFPS", b2i(showFPS.isOn));
        PlayerPrefs.SetInt("fullScreen", b2i(fullScreen.isOn));
        PlayerPrefs.SetFloat("helligkeit", helligkeit.value);
        PlayerPrefs.SetInt("screenshotMultiplier", multi);

        //3|3|3|1
        PlayerPrefs.SetFloat("titelLeisteR", farbsliderTitel[0].value);
        PlayerPrefs.SetFloat("titelLeisteG", farbsliderTitel[1].value);
        PlayerPrefs.SetFloat("titelLeisteB", farbsliderTitel[2].value);
        PlayerPrefs.SetFloat("titelLeisteA", farbsliderTitel[3].value);


        //8|2|2|1
        PlayerPrefs.SetFloat("contentR", farbsliderContent[0].value);
        PlayerPrefs.SetFloat("contentG", farbsliderContent[1].value);
        PlayerPrefs.SetFloat("contentB", farbsliderContent[2].value);
        PlayerPrefs.SetFloat("contentA", farbsliderContent[3].value);

        PlayerPrefs.SetFloat("kompassAlpha", KompassAlpha.value);


        // The resolution list comes from a getScreenResolutions component on the label's parent.
        // The dropdown index is used directly into it, so the dropdown's options must match that
        // array in order and count.
        Resolution[] resolutions = res.transform.parent.GetComponent<getScreenResolutions>().resolutions;

        int selectedResolution = res.transform.parent.GetComponent<Dropdown>().value;
        Screen.SetResolution(resolutions[selectedResolution].width,
            resolutions[selectedResolution].height, fullScreen.isOn);
        // The quality level is the dropdown's index, so its options must follow the project's
        // quality level order.
        QualitySettings.SetQualityLevel(quali.transform.parent.GetComponent<Dropdown>().value);

    }

    public void deleteAdminStatus()
    {
        // Sets Admin to an empty string instead of deleting the key, so HasKey still reports it
        // present.
        PlayerPrefs.SetString("Admin", "");

    }

    public void showHideFpsCounter(GameObject fpsCounter)
    {
        fpsCounter.SetActive(showFPS.isOn);
    }



    bool i2b(int i)
    {
        if (i == 1)
            return true;
        else return false;
    }

    int b2i(bool b)
    {
        if (b) return 1;
        else return 0;
    }


}
