/*
 * Builds a backslash path to a Savegame folder next to the game's data folder when the scene
 * starts, and opens Windows Explorer with that folder selected.
 */
using UnityEngine;
using System.Diagnostics;

public class SaveGamePfad : MonoBehaviour
{
    private string pfad;

    void Start()
    {
        pfad = System.IO.Path.GetDirectoryName(Application.dataPath) + "\\Savegame\\";
        pfad = pfad.Replace("/","\\");
       
    }
    public void OpenExplorer()
    {
        
        Process.Start("explorer.exe", "/select," + pfad);
    }
}
