/*
 * Shows the slider's value in the Text on the fourth child, set once in Start and again each time
 * valueChanged is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySlider : MonoBehaviour
{
    private Slider slider;
    private Text value;

    private void Start()
    {
        slider = GetComponent<Slider>();
        value = transform.GetChild(3).GetComponent<Text>();
        value.text = GetComponent<Slider>().value.ToString();
    }

    public void valueChanged()
    {
        // value stays null until Start has run, so earlier calls do nothing.
        if (value)
        {
            value.text = slider.value.ToString();
        }
    }
}
