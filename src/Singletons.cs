using UnityEngine;
using UnityEngine.UI;

public class Singletons : MonoBehaviour
{
    public Text text;
    public float f;
    public GameObject[] childs;

    void Start()
    {
        DontDestroyOnLoad(text.gameObject.transform.parent);
    }

    private void log()
    {
        text.text = "";
        foreach (GameObject go in childs) 
        {
            text.text += go.name + " enabled: " + go.activeSelf + "\n";
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            log();
        }
    }
}
