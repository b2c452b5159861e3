/*
 * Rebuilds the list of saved games each time the object is enabled and clears it when disabled.
 * listGames takes every .krok file in the Savegame folder, newest first, and places one slot per
 * file. Each slot shows the player name and level read from the save through SaveDataBinder, the
 * file name, the last write time and, if present, a .jpg thumbnail of the same name. The counter i
 * places the slots and is reset after each pass.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

public class ListSavedGames : MonoBehaviour
{
    public int i = 0;
    public GameObject SavedGameSlot;
    public UnityEngine.UI.Text statusleiste;

    private void OnEnable()
    {
        listGames();
    }

    public void listGames()
    {
        var filesSorted = (from f in new DirectoryInfo(Path.GetDirectoryName(Application.dataPath) + "/Savegame/").GetFiles("*.krok")
                           orderby f.LastWriteTime
                           select f).ToList();

        // The query sorts oldest first; reversing puts the newest save at the top.
        filesSorted.Reverse();
        statusleiste.text = filesSorted.Count.ToString() + " Files in " + Path.GetDirectoryName(Application.dataPath).Replace("\\", "/") + "/Savegame/";
        foreach (Transform Tr in gameObject.transform)
        {
            Destroy(Tr.gameObject);
        }
        foreach (var it in filesSorted)
        {

            i += 1;
            GameObject o = Instantiate(SavedGameSlot, gameObject.transform);
            // Slots sit 170 apart, starting at 70 - 170: the first at y = -100, the second at
            // -270.
            o.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 70 - (i * 170));
            string saveOrdner = Path.GetDirectoryName(Application.dataPath) + "/Savegame/";
            if (File.Exists(saveOrdner + it.Name))
            {
                BinaryFormatter bf = new BinaryFormatter { Binder = new SaveDataBinder() };
                FileStream file = File.Open(saveOrdner + it.Name, FileMode.Open);
                // An unreadable file is only printed. Its slot still shows file name, date and
                // thumbnail, just no player name or level.
                try
                {
                    SaveData sd = (SaveData)bf.Deserialize(file);
                    o.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = sd.Spielername + ", Level " + sd.playerLVL.ToString();
                }
                catch (System.Exception e)
                {
                    print("Datei nicht lesbar " + it.Name + ": " + e.Message);
                }
                file.Close();
            }
            else
            {
                print("Datei nicht gefunden " + it.Name);
            }
            o.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = Path.GetFileNameWithoutExtension(it.Name);
            // Keeps the first 16 characters of the local time text.
            o.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = it.LastWriteTime.ToString().Substring(0, 16);
            o.SetActive(true);
            string jpgPath = Path.GetDirectoryName(Application.dataPath) + "/Savegame/" + Path.GetFileNameWithoutExtension(it.Name) + ".jpg";
            if (File.Exists(jpgPath))
            {

                o.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = IMG2Sprite.LoadNewSprite(jpgPath, 150f, SpriteMeshType.Tight);
            }
        }
        // Content height grows with the file count, e.g. 3 files give 100 + 510 = 610.
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, 100 + filesSorted.Count * 170);
        i = 0;
    }

    string playernamen()
    {
        return null;
    }

    private void OnDisable()
    {
        foreach (Transform ty in gameObject.transform)
        {
            if (ty)
            {
                Destroy(ty.gameObject);
            }
        }
        i = 0;
    }
}
