/*
 * valueChanges sets otherSlider to the same fraction of its range as slider, so 25 on 0–100
 * becomes 0.25 on 0–1.
 */
using UnityEngine.UI;
using UnityEngine;

public class mapValues : MonoBehaviour {

    public Slider otherSlider;
    public Slider slider;

    public void valueChanges()
    {
        otherSlider.value= Mathf.Lerp(otherSlider.minValue, otherSlider.maxValue, Mathf.InverseLerp(slider.minValue, slider.maxValue, slider.value));
    }
}
