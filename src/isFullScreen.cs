/*
 * Sets the Toggle to the current fullscreen state each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class isFullScreen : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Toggle>().isOn = Screen.fullScreen;
    }
}
