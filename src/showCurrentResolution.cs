using UnityEngine.UI;
using UnityEngine;

public class showCurrentResolution : MonoBehaviour {

    /// <summary>
    /// Runs on every enable, so the text shows the resolution when the panel opens.
    /// </summary>
    private void OnEnable()
    {
        string res = Screen.width.ToString() +" x "+ Screen.height.ToString();
        GetComponent<Text>().text=res;
    }
}
