using UnityEngine;
using UnityEngine.SceneManagement;

public class fps : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so the display stays hidden until showFPS is set to
        // nonzero.
        if (PlayerPrefs.GetInt("showFPS") == 0) {
            gameObject.SetActive(false);
        }
        
    }


}
