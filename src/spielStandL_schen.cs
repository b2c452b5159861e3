/*
 * Deletes the save game named in spielName, both its .krok file and its .jpg, from the Savegame
 * folder next to the data folder. Afterwards it removes the parent list entry if the .krok file is
 * gone, or otherwise writes an error into the first child's Text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class spielStandLöschen : MonoBehaviour
{
    public Text spielName;

    

    public void loeschen()
    {
        string playerPath = Path.GetDirectoryName(Application.dataPath) + "/Savegame/";
        if (File.Exists(playerPath + spielName.text + ".krok"))
        {
            print("Lösche: " + playerPath + spielName.text);
            File.Delete(playerPath + spielName.text + ".krok");
            File.Delete(playerPath + spielName.text + ".jpg");
        }
        else
        {
            print("Datei nicht gefunden");
        }
        
        // The check runs even when the file was never found, so an entry with no file is removed
        // from the list as well.
        checkIfDeleted(playerPath + spielName.text);
    }

    void checkIfDeleted(string file)
    {
        if (!File.Exists(file + ".krok"))
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            transform.GetChild(0).GetComponent<Text>().text = file + ".krok nicht gefunden";
        }
    }
}
