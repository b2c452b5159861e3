using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SingletonT : MonoBehaviour
{
    public string thisScene = "TiefeEbene";
    private GameController gc;
    private bool löschenErlaubt;

    void Awake()
    {
        Type objectType = this.GetType();
        if (FindObjectsOfType(objectType, true).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
    }

    private void Start()
    {
        gc = GameController.Instance;

        foreach (string name in gc.speichern.toDelete)
        {
            Destroy(gc.FindChild(name));
        }
    }

    private IEnumerator disEnableChilds(bool aktive)
    {
        yield return null;
        löschenErlaubt = true;
        transform.GetChild(0).gameObject.SetActive(aktive);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "GameOpener" && löschenErlaubt)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(disEnableChilds(scene.name == thisScene));
        }
    }
    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
