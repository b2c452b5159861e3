/*
 * Loads the save whose name stands in the linked text, adding the .krok extension before handing
 * it to LoadGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;

public class LoadSave : MonoBehaviour
{
    public UnityEngine.UI.Text text;

    public void SaveLoad()
    {
        GameController.Instance.load.LoadGame(text.text + ".krok");
    }
}
