/*
 * Keeps four volume sliders in step with PlayerPrefs and an AudioMixer. On enable each slider
 * takes its saved value if one exists, and setSettings writes every slider back to PlayerPrefs and
 * to a matching exposed mixer parameter.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SetGameAudioSettings : MonoBehaviour
{
    public Slider sprachLautstärke;
    public Slider effektLautstärke;
    public Slider UILautstärke;
    public Slider bkMusikLautstärke;


    public AudioMixer audioMixer;

    /// <summary>
    /// Sliders with no saved key keep the value they already show. Loading only moves the sliders;
    /// the mixer changes only when setSettings runs.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.HasKey("sprachMultiplier"))
        {
            sprachLautstärke.value=PlayerPrefs.GetFloat("sprachMultiplier");
        }
        if (PlayerPrefs.HasKey("effektMultiplier"))
        {
            effektLautstärke.value=PlayerPrefs.GetFloat("effektMultiplier");
        }
        if (PlayerPrefs.HasKey("UIMultiplier"))
        {
            UILautstärke.value=PlayerPrefs.GetFloat("UIMultiplier");
        }
        if (PlayerPrefs.HasKey("bkmusikMultiplier"))
        {
            bkMusikLautstärke.value=PlayerPrefs.GetFloat("bkmusikMultiplier");
        }


    }

    /// <summary>
    /// Each slider value goes to the mixer unchanged, so a slider's range must match the units its
    /// exposed parameter expects.
    /// </summary>
    public void setSettings()
    {
        PlayerPrefs.SetFloat("sprachMultiplier", sprachLautstärke.value);
        audioMixer.SetFloat("Sprache", sprachLautstärke.value);

        PlayerPrefs.SetFloat("effektMultiplier", effektLautstärke.value);
        audioMixer.SetFloat("Effekte", effektLautstärke.value);

        PlayerPrefs.SetFloat("UIMultiplier", UILautstärke.value);
        audioMixer.SetFloat("UI", UILautstärke.value);

        PlayerPrefs.SetFloat("bkmusikMultiplier", bkMusikLautstärke.value);
        audioMixer.SetFloat("bkMusik", bkMusikLautstärke.value);

    }


}
