/*
 * Shows a saved string from PlayerPrefs and resizes the parent Image to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class readPref_assignText : MonoBehaviour
{
    public string PlayprefsName;

    private void OnEnable()
    {
        string s = "";
        if (PlayerPrefs.HasKey(PlayprefsName))
        {
            GetComponent<Text>().text = s = PlayerPrefs.GetString(PlayprefsName);
            // Width is 12 per character plus 9, so a 10-character string gives a box of 129 by 21.
            transform.parent.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(s.Length * 12 + 9, 21);
        }
        print(s + " | " + s.Length);
    }
}
