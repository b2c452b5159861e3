/*
 * On start, shows the newest .krok save in GameSlot with its matching .jpg thumbnail, or
 * KrokSprite if there is none, and remembers its file name for loadLastGame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class getLastSavedGame : MonoBehaviour
{
    


    public GameObject GameSlot;
    private string lastGame;
    public Sprite KrokSprite;
    
    
    private void Start()
    {
        
        //letzte Datei bestimmen
        var selected = new DirectoryInfo(Path.GetDirectoryName(Application.dataPath) + "/Savegame/").GetFiles("*.krok")
            .OrderBy(f => f.LastWriteTime).ToList();


        // OrderBy sorts oldest first, so after Reverse index 0 holds the most recently written
        // save. For example, saves from Monday and Tuesday give Tuesday's first.
        selected.Reverse();

        //wenn vorhanden im Menü anzeigen und in lastgame setzen
        if (selected.Count > 0 && selected[ 0].Name != "")
        {
            lastGame = selected[0].Name;
            GameSlot.SetActive(true);
            GameSlot.transform.GetChild(1).GetComponent<Text>().text = Path.GetFileNameWithoutExtension(selected[0].Name);
            // The thumbnail has the save's base name with .jpg, matching the name
            // Speichern.Speichere renames SavedThumb.jpg to.
            var loc = Path.GetDirectoryName(Application.dataPath) + "/Savegame/" + Path.GetFileNameWithoutExtension(selected[0].Name)+ ".jpg";
            if (File.Exists(loc))
            {
                var sprite = IMG2Sprite.LoadNewSprite(loc, 100, SpriteMeshType.Tight);
                GameSlot.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
            }
            else //Krok Bild
            {
                GameSlot.transform.GetChild(0).GetComponent<Image>().sprite = KrokSprite;

            }
        }
    
}
    


   public void loadLastGame()
    {
        

        // lastGame includes the .krok extension and stays null when no save was found.
        GameController.Instance.load.LoadGame(lastGame);
    }

}
