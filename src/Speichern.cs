/*
 * Writes and reads saved game state. speichern lets each subscriber of the static speichern1 event
 * append to Savestring, then writes that text to krok.json in a Savegame folder beside the data
 * folder; laden only reads the text back into Savestring. Speichere collects player, inventory,
 * notes, changed transforms, objects to delete and nearby NPCs into the shared SaveData. It
 * serializes that data with BinaryFormatter to a .krok file, renames a waiting thumbnail to match,
 * and writes each render texture as a PNG.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Speichern : MonoBehaviour
{
    private GameController gc;
    /// <summary>
    /// One SaveData instance is reused by every save, and each call to Speichere overwrites its
    /// fields before serializing.
    /// </summary>
    public readonly SaveData sd = new SaveData();

    public GameObject SaveGameName;
    public List<jsonTransform> jsT;
    public List<string> toDelete;
    public List<String_Bool> stringBool;
    public List<RenderTexture> RT;
    public List<TransformObjects> trObjects = new List<TransformObjects>();
    
    public string Savestring = "";

    public static event Action<Speichern> speichern1;

    public Text textoverall;
    public Text textoverall2;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.Instance;

    }

    public void speichern()
    {
        // Savestring is cleared first so the handlers build the text from empty instead of
        // appending to an earlier save or load.
        Savestring = "";
        // With no subscribers nothing is appended, and the file is written with empty text.
        speichern1?.Invoke(this);
        
        string dirname = Path.GetDirectoryName(Application.dataPath) + "/Savegame/";
        File.WriteAllText(dirname + "krok" + ".json", Savestring);
    }

    public void laden()
    {
        string destDir = Path.GetDirectoryName(Application.dataPath) + "/Savegame/";
        Savestring = File.ReadAllText(destDir + "krok" + ".json");
    }

    
    public void Speichere(Text dateiName = null)
    {
        // Text is a Unity object, so a missing or destroyed field counts as false and gives an
        // empty name.
        var dateiname = dateiName ? dateiName.text : "";

        if (dateiname == "")
        {
            // An empty name is replaced by a random integer from 2100 up to 9588276. For example,
            // 451203 gives the file 451203.krok.
            dateiname = UnityEngine.Random.Range(2100, 9588277).ToString();
        }

        var bf = new BinaryFormatter();
        var dirname = Path.GetDirectoryName(Application.dataPath) + "/Savegame/";
        
        var file = dateiname == "" ? File.Create(dirname + SaveGameName.GetComponent<InputField>().text + ".krok") : File.Create(dirname + dateiname + ".krok");
        print("Filename: " + file.Name);
        

        var player = gc.player;
        var ps = gc.playerScript;
        var playerpos = player.transform.position;

        //SaveData initialisieren
        sd.Szenenname = SceneManager.GetActiveScene().name;
        sd.Spielername = ps.Spielername;
        sd.Playerskin = gc.canvas1.playerSkin.sprite.name;

        //Spielerposition, Rotation, HP holen
        sd.PlayerposX = playerpos.x;
        sd.PlayerposY = playerpos.y;
        sd.PlayerposZ = playerpos.z;

        sd.PlayerRotX = player.GetComponent<PlayerFPSController>().m_goalAngles.x;
        sd.PlayerRotY = player.GetComponent<PlayerFPSController>().m_goalAngles.y;
        sd.PlayerRotZ = player.GetComponent<PlayerFPSController>().m_goalAngles.z;

        sd.PlayerHP = gc.health.HP;
        sd.PlayerTP = gc.health.TP;
        sd.PlayerVergiftung = gc.health.Vergiftung;

        // Play time adds the stored total to the time since Starttime. For example, Playtime 100,
        // Starttime 50 and Time.time 80 give 130.
        sd.PlayTime = ps.Playtime + (Time.time - ps.Starttime);

        //InventarItems setzen
        var invEintraege = new List<TextEntry>();
        // Only the name and count of each item are stored.
        foreach (var inventarItem in gc.inventar.InventarItems)
        {
            invEintraege.Add(new TextEntry(inventarItem.Name, inventarItem.anzahl, "a", false));
        }

        sd.Inv = invEintraege;


        var notizen = new List<StringString>();
        foreach (var notiz in gc.inventar.Notizen)
        {
            var bildName = notiz.Bild ? notiz.Bild.name : "";

            notizen.Add(new StringString(notiz.Text, bildName));
        }

        sd.Notizen = notizen;
        

        sd.Taler = gc.inventar.Taler.anzahl;

        sd.gameLevel = gc.gameLevel;


        // The true argument also finds inactive objects. Only objects whose geaendert reports a
        // change are saved, each through its own me record.
        var saveMyTransforms = FindObjectsOfType<SaveMyTransform>(true);
        var geaenderteObjekte = new List<TransformObjects>();
        foreach (var trans in saveMyTransforms)
        {
            if (!trans.geaendert())
            {
                continue;
            }
            
            geaenderteObjekte.Add(trans.me);
            print(trans.gameObject.name + " RotX: " + trans.me.RotX);
        }

        sd.transformObjects = geaenderteObjekte;

        // The same list object is stored, not a copy, so later additions to toDelete also show up
        // in sd.
        sd.toDelete = toDelete;
        print("Zu löschende: ");
        foreach (var objName in toDelete)
        {
            print(objName);
        }

        var alleNpcs = FindObjectsOfType<NPC1>(true);
        var npcs = new List<movingNPC>();
        foreach (var m in alleNpcs)
        {
            GameObject npc = m.gameObject;
            // Only NPCs closer than 500 units to the player are saved, with HP truncated to an int
            // and rotation as Euler angles. Farther NPCs are only logged.
            if (Vector3.Distance(npc.transform.position, player.transform.position) < 500)
            {
                var npct = npc.transform;
                var mon = new movingNPC(npc.name, m.feindlich, (int)m.HP, npct.position.x, npct.position.y, npct.position.z,
                    npct.rotation.eulerAngles.x, npct.rotation.eulerAngles.y, npct.rotation.eulerAngles.z, m.dead);
                npcs.Add(mon);
                
            }
            else
            {
                print("zu weitr entfernt: " + npc.name);
            }
        }

        sd.movingNPCs = npcs;

        //inventar Größe
        sd.InvSlotGröße = gc.canvas1.showInventarItems.width;


        //Expierience
        sd.EP_SliderMin = gc.canvas1.ep.slider.minValue;
        sd.EP_SliderMax = gc.canvas1.ep.slider.maxValue;
        sd.EP_SliderValue = gc.canvas1.ep.slider.value;

        // int.Parse throws a FormatException if the level text is not an integer.
        sd.playerLVL = int.Parse(gc.canvas1.ep.curLvl.text);


        //Daten in Datei schreiben
        bf.Serialize(file, sd);
        // The file is closed before the thumbnail rename and the existence check below, which both
        // use file.Name.
        file.Close();

        var thumbName = dirname + "SavedThumb.jpg";
        if (File.Exists(thumbName))
        {
            // file.Name is the full path, and removing its last five characters drops ".krok". So
            // Savegame/451203.krok gives Savegame/451203.jpg, and the true argument overwrites any
            // picture already there.
            File.Move(thumbName, file.Name.Remove(file.Name.Length - 5, 5) + ".jpg", true);
        }


        
        //hinweis anzeigen - entsprechend ob die Datei geschrieben worden ist
        if (File.Exists(file.Name))
        {
            gc.hinweis1.Add("Game saved");
        }
        else
        {
            gc.hinweis1.Add("Game not saved", "Erschrocken");
        }


        //Bilder des Lupenmenüs speicher

        var kartenNamen = new[]{"Oberste", "Mittlere", "Tiefe", "Kammer"};
        
        for (var i = 0; i < RT.Count; i++)
        {
            var tex = new Texture2D(RT[i].width, RT[i].height);
            // ReadPixels copies from the active render texture, so each texture is made active for
            // the read and then cleared.
            RenderTexture.active = RT[i];

            tex.ReadPixels(new Rect(0, 0, RT[i].width, RT[i].height), 0, 0);
            RenderTexture.active = null; // added to avoid errors 

            byte[] bytes;

            try
            {
                bytes = tex.EncodeToPNG();
            }
            catch (UnityException)
            {
                Debug.LogError(
                    "Texture not readable. Enable 'Read/Write' in Import Settings, or read it from a RenderTexture.");
                // Returning here also skips the remaining textures and the ps.EndMenue call.
                return;
            }

            if (bytes == null)
            {
                Debug.LogError("Failed to encode texture to PNG.");
                return;
            }

            File.WriteAllBytes(dirname + kartenNamen[i] + ".png", bytes);
            Destroy(tex);
        }

        ps.EndMenue();
    }
    
    public void addTransformedObject(TransformObjects trObject)
    {
            
        trObjects.Add(trObject);
    }
    
    /// <summary>
    /// The name is added only if it is not already in toDelete, so adding "Tor" twice leaves one
    /// entry.
    /// </summary>
    public void addDeleteObject(string deleteObject)
    {
        var schon_vorhanden = false;
        foreach (var obj in toDelete)
        {
            if (obj == deleteObject)
            {
                schon_vorhanden = true;
            }
        }
        if (!schon_vorhanden)
        {
            toDelete.Add(deleteObject);
        }
    }
}

/// <summary>
/// Serializable record of one object's scene, name, enabled state and position, with rotation kept
/// as Euler angles in degrees as plain floats.
/// </summary>
[Serializable]
public class TransformObjects
{
    public string SzenenName;
    public string objectName;
    public bool Enabled;
    public float RotX;
    public float RotY;
    public float RotZ;
    public float PosX;
    public float PosY;
    public float PosZ;
    
    public TransformObjects(string scenenme, string objectnme, bool EnAbled, Vector3 pos, Quaternion rot)
    {
        SzenenName = scenenme;
        objectName = objectnme;
        Enabled = EnAbled;
        
        RotX = rot.eulerAngles.x;
        RotY = rot.eulerAngles.y;
        RotZ = rot.eulerAngles.z;

        PosX = pos.x;
        PosY = pos.y;
        PosZ = pos.z;


    }
}
