/*
 * Clears the attached Text each time the object is enabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class wmptyTextfield : MonoBehaviour {

    private void OnEnable()
    {
        GetComponent<Text>().text = "";
    }
}
