/*
 * Loads saved games and moves the player between scenes. LoadGame reads a .krok file from the
 * Savegame folder beside the data folder through a BinaryFormatter limited by SaveDataBinder,
 * keeps the result in sd and starts LoadMap on the saved scene. Beam also starts LoadMap, but with
 * a spawn point. LoadMap shows progress while the scene loads, gives control back to the player
 * and calls mapLoaded. mapLoaded either puts the player on the spawn point or restores player,
 * inventory, world objects, NPCs and map images from sd, and then calls SetmapDrawer. Start must
 * have run first, since every step uses the references it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.AI;
using UnityEngine.UI;

public class Laden : MonoBehaviour
{
    private GameController gc;
    private GameObject player;
    private Player playerScript;
    /// <summary>
    /// Set only by LoadGame. The restore branch of mapLoaded reads it, so a LoadMap without a spawn
    /// point needs a save read beforehand.
    /// </summary>
    private SaveData sd;
    /// <summary>
    /// Filled in mapLoaded from the saved map PNGs. Entry i pairs with name i of karteItems, so it
    /// may hold at most four entries.
    /// </summary>
    public RenderTexture[] RT;
    public Text textoverall;
    public Text textoverall2;
    /// <summary>
    /// Set in Start; the map PNGs are read from this folder.
    /// </summary>
    string path;
    /// <summary>
    /// LoadMap sets this to the requested scene name before the load has finished.
    /// </summary>
    public string currentMapname = "Opener";
    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.Instance;
        path = Path.GetDirectoryName(Application.dataPath) + "/Savegame/";
        player = gc.player;
        playerScript = gc.playerScript;
    }

    /// <summary>
    /// An empty spawnPoint means a save is being restored from sd; any other value means travel to
    /// that spawn point.
    /// </summary>
    IEnumerator LoadMap(string mapName, string spawnPoint = "")
    {
        hinweis1 hinweis;
        // Uses the opener canvas's hint display while it exists, otherwise the game's own.
        if (gc.canvasOpener)
        {
            hinweis = gc.canvasOpener.hinweis1;
        }
        else
        {
            hinweis = gc.hinweis1;
        }
        string level = mapName;
        // Only the displayed text changes; the scene is still loaded under mapName.
        if (level == "Außenszene") level = "Amphor-Moohr";
        currentMapname = mapName;
        hinweis.Add("Loading " + level, "", 2f);
        // The first loading message is added before this wait, so it appears before the load
        // begins.
        yield return new WaitForSeconds(0.1f);
        gc.player.transform.GetChild(0).gameObject.SetActive(true);
        AsyncOperation loadMap = SceneManager.LoadSceneAsync(mapName);
        while (!loadMap.isDone)
        {
            // Progress from 0 to 1 is shown as whole percent, e.g. 0.456 becomes 45 %.
            int prozent = (int)(loadMap.progress * 100);
            if (hinweis) hinweis.Add("Loading " + level + "\n" + prozent.ToString() + " %", "", 2f);
            yield return null;
        }
        // Waits one more frame after isDone before the new scene is touched.
        yield return null;
        // Undoes the lock that Beam set.
        playerScript.enabled = true;
        gc.fps.lockMovement = false;
        // After returning to the Opener scene, later hints go to its canvas.
        if (mapName == "Opener") gc.hinweis1 = gc.canvasOpener.hinweis1;
        mapLoaded(spawnPoint);
    }

    /// <summary>
    /// The last character names the spawn point and the rest names the scene, e.g. "Außenszene3"
    /// loads Außenszene at spawn point 3. Spawn point names are therefore a single character, and
    /// an empty string makes Substring throw.
    /// </summary>
    public void Beam(string mapSP)
    {
        string map = mapSP.Substring(0, mapSP.Length - 1);
        string sp = mapSP.Substring(mapSP.Length - 1);

        // Player control stays off until LoadMap ends; an open menu is closed first.
        playerScript.enabled = false;
        gc.fps.lockMovement = true;
        gc.fps.enabled = false;
        if (gc.canvas.activeSelf) playerScript.EndMenue();
        StartCoroutine(LoadMap(map, sp));
    }

    void mapLoaded(string spawnpoint = "")
    {
        gc.canvas.SetActive(true);
        if (spawnpoint != "")
        {
            // The controller is off while the player is moved, and only afterwards gets the spawn
            // point's rotation as its target angles. A missing spawn point leaves the player where
            // it was, but control still comes back.
            gc.fps.enabled = false;
            Transform playerTr = findSP(spawnpoint);
            SpawnPoint spobj = playerTr ? playerTr.gameObject.GetComponent<SpawnPoint>() : null;
            if (spobj)
            {
                // Runs before the player is moved.
                spobj.InvokePassedZ();
            }
            if (playerTr) player.transform.position = playerTr.position;
            gc.fps.enabled = true;
            if (playerTr) gc.fps.m_goalAngles = playerTr.rotation.eulerAngles;
        }
        else //führt normales Laden durch
        {
            // Restore branch: every value comes from sd, so LoadGame must have filled it.
            player.transform.position = new Vector3(sd.PlayerposX, sd.PlayerposY, sd.PlayerposZ);
            gc.fps.m_goalAngles = new Vector3(sd.PlayerRotX, sd.PlayerRotY, sd.PlayerRotZ);
            playerScript.Spielername = sd.Spielername;
            playerScript.Playtime = sd.PlayTime;
            // Playtime takes the saved total, while Starttime is set to the moment of loading.
            playerScript.Starttime = Time.time;
            playerScript.Spielerskin = sd.Playerskin;
            gc.canvas1.setPlayer.setFPSsettings(sd.Playerskin, sd.Spielername);
            // Cleared first so only the save's items remain, not those held before loading.
            gc.inventar.InventarItems.Clear();
            foreach (TextEntry teile in sd.Inv)
            {
                gc.inventar.InventarItems.Add(gc.returnInvItem(teile.Text, teile.nextEntry));
            }
            gc.inventar.Notizen.Clear();
            foreach (StringString n in sd.Notizen)
            {
                gc.inventar.Notizen.Add(new StringSprite(n.Text, gc.returnSprite(n.Bildname)));
            }
            gc.inventar.Taler = new InventarItem("Taler", sd.Taler, "standard", 1f);
            gc.gameLevel = sd.gameLevel;
            gc.health.TP = sd.PlayerTP;
            gc.health.HP = sd.PlayerHP;
            // Poison is zeroed and then applied through AddDamage with zero damage, so the saved
            // value takes the same path as during play instead of being assigned directly.
            gc.health.Vergiftung = 0f;
            gc.health.AddDamage(0f, sd.PlayerVergiftung, null);
            gc.canvas1.ep.slider.minValue = sd.EP_SliderMin;
            gc.canvas1.ep.slider.maxValue = sd.EP_SliderMax;
            gc.canvas1.ep.slider.value = sd.EP_SliderValue;
            gc.canvas1.ep.curLvl.text = sd.playerLVL.ToString();
            gc.canvas1.ep.nextLvl.text = (sd.playerLVL + 1).ToString();
            gc.canvas1.showInventarItems.width = sd.InvSlotGröße;
            player.SetActive(true);
            gc.fps.enabled = true;
            // Each name goes back into the current delete list, so the next save still removes it.
            // The lookup tries the controller's children first, then the whole scene by name.
            foreach (string s in sd.toDelete)
            {
                print("Try to delete " + s);
                gc.speichern.toDelete.Add(s);
                GameObject go = gc.FindChild(s);
                if (go)
                {
                    Destroy(go);
                }
                else
                {
                    print(s + " nicht inSingletons gefunden");
                    go = GameObject.Find(s);
                    if (go) { Destroy(go); }
                }
            }
            // The true argument includes inactive objects, so saved objects that were switched off
            // can be found and switched back on.
            SaveMyTransform[] smts = FindObjectsOfType<SaveMyTransform>(true);
            // Matching is by name: every object with a saved name gets that entry's pose and
            // state, and a later entry for the same name wins.
            foreach (TransformObjects jt in sd.transformObjects)
            {
                foreach (SaveMyTransform t in smts)
                {
                    if (t.gameObject.name == jt.objectName)
                    {
                        GameObject child = t.gameObject;
                        child.transform.position = new Vector3(jt.PosX, jt.PosY, jt.PosZ);
                        child.transform.rotation = Quaternion.Euler(jt.RotX, jt.RotY, jt.RotZ);
                        child.SetActive(jt.Enabled);
                        child.GetComponent<SaveMyTransform>().previousSaved = true;
                    }
                }
            }
            foreach (movingNPC t in sd.movingNPCs)
            {
                GameObject obj = gc.FindChild(t.NPCname);
                if (obj)
                {
                    NPC1 npc = obj.GetComponent<NPC1>();
                    // A dead NPC with an LOD1 prefab is swapped for an instance of it at the saved
                    // pose. It keeps the same parent and name, so later name lookups find it. A
                    // dead NPC without LOD1 takes the other path.
                    if (t.dead == 1 && npc.LOD1)
                    {
                        GameObject go = Instantiate(npc.LOD1, new Vector3(t.NPCposX, t.NPCposY, t.NPCposZ), Quaternion.Euler(t.NPCrotX, t.NPCrotY, t.NPCrotZ), obj.transform.parent);
                        go.name = obj.name;
                        Destroy(obj);
                    }
                    else
                    {
                        // The agent is switched off while the transform is set, because an active
                        // NavMeshAgent keeps driving the object's position.
                        obj.GetComponent<NavMeshAgent>().enabled = false;
                        obj.transform.position = new Vector3(t.NPCposX, t.NPCposY, t.NPCposZ);
                        obj.transform.rotation = Quaternion.Euler(t.NPCrotX, t.NPCrotY, t.NPCrotZ);
                        obj.GetComponent<NavMeshAgent>().enabled = true;
                        // 1 means hostile; any other value means friendly.
                        if (t.feindseelig == 1)
                        {
                            npc.feindlich = true;
                        }
                        else
                        {
                            npc.feindlich = false;
                        }
                        npc.HP = t.HP;
                    }
                }
            }
            // File names for the map images, e.g. i = 2 reads path + "Tiefe.png".
            string[] karteItems = new string[] { "Oberste", "Mittlere", "Tiefe", "Kammer" };
            // One texture serves every file; LoadImage resizes it to each PNG, and it is destroyed
            // after the loop.
            Texture2D texMapdata = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            for (int i = 0; i < RT.Length; i++)
            {
                if (!File.Exists(path + karteItems[i] + ".png"))
                {
                    gc.hinweis1.Add("Karte nicht gefunden: " + path + karteItems[i] + ".png", "", 2f);
                    continue;
                }
                byte[] data = File.ReadAllBytes(path + karteItems[i] + ".png");
                // A failed decode leaves that render texture as it was.
                if (texMapdata.LoadImage(data))
                {
                    Graphics.Blit(texMapdata, RT[i]);
                }
                else
                {
                    gc.hinweis1.Add("Failed to load map data into renderTexture :-(", "", 2f);
                }

            }
            Destroy(texMapdata);
        }
        // Runs after both branches.
        SetmapDrawer();
    }

    Transform findSP(string spawnPoint)
    {
        // Only children of the root object SpawnPoints are searched; null comes back, with a hint,
        // when none matches.
        GameObject go = GameObject.Find("/SpawnPoints/" + spawnPoint);
        if (!go)
        {
            gc.hinweis.Add("Spawnpoint nicht gefunden " + spawnPoint, "", 4f);
            print("Spawnpoint nicht gefunden: " + spawnPoint);
            return null;
        }

        return go.transform;
    }

    /// <summary>
    /// The name gets the Savegame folder as prefix. A missing file only prints a message, and no
    /// scene is loaded. A type that SaveDataBinder refuses ends the call with an exception before
    /// LoadMap starts.
    /// </summary>
    public void LoadGame(string Filetoload)
    {
        // In the opener scene the hint goes to the opener canvas; during play the menu is also
        // closed.
        if (SceneManager.GetActiveScene().name == "GameOpener")
        {
            gc.canvasOpener.hinweis1.Add("Loading " + Filetoload, "", 2f);
        }
        else
        {
            gc.hinweis1.Add("Loading " + Filetoload, "", 2f);

            playerScript.EndMenue();
        }

        Filetoload = Path.GetDirectoryName(Application.dataPath) + "/Savegame/" + Filetoload;
        if (File.Exists(Filetoload))
        {
            BinaryFormatter bf = new BinaryFormatter { Binder = new SaveDataBinder() };
            using (FileStream file = File.Open(Filetoload, FileMode.Open))
            {
                sd = (SaveData)bf.Deserialize(file);
                file.Close();
            }
            StartCoroutine(LoadMap(sd.Szenenname));
        }
        else
        {
            print("Datei nicht gefunden");
        }
    }

    public void SetmapDrawer()
    {
        // Without a "Karte" item nothing changes, not even the drawer's children.
        if (gc.inventar.InvExists("Karte"))
        {
            player.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            return;
        }
        foreach (Transform kind in gc.canvas1.mapDrawer.transform)
        {
            kind.gameObject.SetActive(false);
        }
        // Shows the drawer child one below the active scene's build index, e.g. build index 3
        // shows child 2. The active scene therefore needs a build index of at least 1.
        gc.canvas1.mapDrawer.transform.GetChild(SceneManager.GetActiveScene().buildIndex - 1).gameObject.SetActive(true);
    }
}

/// <summary>
/// Admits only the types a save holds (the save classes and their lists) when a .krok file is read;
/// any other type named in the file is refused before it is constructed.
/// </summary>
public class SaveDataBinder : System.Runtime.Serialization.SerializationBinder
{
    /// <summary>
    /// The save classes and each list a save holds; a type not in this array cannot be read.
    /// </summary>
    static readonly System.Type[] erlaubt = { typeof(SaveData), typeof(TextEntry), typeof(StringString), typeof(TransformObjects), typeof(String_Bool), typeof(movingNPC),
        typeof(List<TextEntry>), typeof(List<StringString>), typeof(List<TransformObjects>), typeof(List<string>), typeof(List<String_Bool>), typeof(List<movingNPC>) };

    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // Assembly names and versions inside generic arguments differ between runtimes; the type names decide.
        foreach (System.Type t in erlaubt)
        {
            if (ohneAssembly(t.FullName) == ohneAssembly(typeName)) return t;
        }
        throw new System.Runtime.Serialization.SerializationException("Typ in Spielstand nicht erlaubt: " + typeName);
    }

    static string ohneAssembly(string typeName)
    {
        // Removes everything from a comma up to the next closing bracket when no bracket lies
        // between. For example, List`1[[TextEntry followed by assembly name, version, culture and
        // key]] becomes List`1[[TextEntry]]. A plain name such as SaveData has no such part and
        // passes unchanged.
        return System.Text.RegularExpressions.Regex.Replace(typeName, @",[^\[\]]*\]", "]");
    }
}
