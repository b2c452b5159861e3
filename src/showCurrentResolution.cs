/*
 * Each time it is enabled, writes the screen size as width x height, for example 1920 x 1080.
 */
using UnityEngine.UI;
using UnityEngine;

public class showCurrentResolution : MonoBehaviour {

    private void OnEnable()
    {
        GetComponent<Text>().text = Screen.width.ToString() + " x " + Screen.height.ToString();
    }
}
