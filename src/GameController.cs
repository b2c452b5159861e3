/*
 * Central controller reached through the static Instance. It keeps the player, the canvas and
 * other root objects across scene loads. It holds the references other scripts use for health,
 * inventory, hints, saving and missions. It also offers shared helpers for sounds, for loading
 * items and sprites from Resources, and for ending the game. Awake sets it up and may switch to
 * the Intro scene on first run, and Start then applies the stored settings.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController Instance { get; private set; }
    public GameObject player;
    public GameObject canvas;
    public GameObject Singletons;
    public Text text3;
    public int gameLevel = 1;
    public bool weiblich = true;

    [Header("Player Values")]
    public Player playerScript;

    public Health health;
    public Inventar inventar;
    public PlayerFPSController fps;
    public string Playername;

    [Header("Canvas")]
    public CanvasOpener canvasOpener;

    public Canvas1 canvas1;
    public hinweis1 hinweis;
    public hinweis1 hinweis1;
    public hinweis1 hinweisUse;
    public HinweisInstant hinweisEffekte;
    public GameObject mapDrawer;
    public GameObject ShowInventarItems;

    [Header("Speichern / Laden")]
    public Speichern speichern;
    public Laden load;

    [Header("Other Values")]
    public Missionen[] missionen;
    public int aktiveMission;

    private AudioSource audio;
    public AudioClip[] clips;
    public AudioClip[] voiceNotesW;
    public AudioClip[] voiceNotesM;
    public BackgroundMusik Hintergrundmusik;
    /// <summary>
    /// Negative infinity lets the first call to the index overload of playSound pass the 15-second
    /// check.
    /// </summary>
    private float lastSoundTime = Mathf.NegativeInfinity;
    public AudioMixer audioMixer;

    
    // #####################
    // # OVVERIDE METHODES #
    // #####################

    private void Awake()
    {
        // A duplicate from a reloaded scene is destroyed at the end of the frame, and Instance
        // keeps pointing at the first controller. Its roots are not kept, so they go with the scene.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        if (!Instance)
        {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(player);
        DontDestroyOnLoad(canvas);
        DontDestroyOnLoad(Singletons);
        DontDestroyOnLoad(mapDrawer);
        DontDestroyOnLoad(ShowInventarItems);

        // The admin flag is read from PlayerPrefs once, when the game starts.
        playerScript.Admin = CheckAdmin();

        audio = GetComponent<AudioSource>();
        // A missing Savegame folder marks the first start, and the Intro scene then replaces the
        // current one.
        if (CheckfirstStart())
        {
            SceneManager.LoadScene("Intro");
        }
    }

    private void Start()
    {

        setGameSettings();
    }

    // #######################
    // # end OVVERIDE METHODES #
    // #######################

    #region Setup

    private bool CheckfirstStart()
    {
        // Both folders sit beside the data folder, in the parent directory of
        // Application.dataPath.
        string cwd = Path.GetDirectoryName(Application.dataPath);
        // Media is created when missing but does not count toward first start.
        if (!Directory.Exists(cwd + "/Media/")) Directory.CreateDirectory(cwd + "/Media/") ;
        if (!Directory.Exists(cwd + "/Savegame/"))
        {
            Directory.CreateDirectory(cwd + "/Savegame/");
            return true;
        }
        else
        {
            return false;
        }
    }

    public void playSound(int index = 0, float Volume = 1f) 
    {
        // Plays only if more than 15 seconds have passed since the last clip from this overload.
        // Example: after a sound at 20 s, calls before 35 s are dropped.
        if(Time.time - lastSoundTime > 15f)
        {
            audio.PlayOneShot(clips[index], Volume);
            lastSoundTime = Time.time;
        }
    }

    /// <summary>
    /// Unlike the index overload, this one has no cooldown and only checks whether the source is
    /// playing.
    /// </summary>
    public void playSound(AudioClip clip, float Volume = 1f) 
    {
        if(!audio.isPlaying) audio.PlayOneShot(clip, Volume);
    }

    public void voiceNote(int index) 
    {
        // The same index is used in both arrays, so their entries need the same order.
        if(weiblich) 
        {
            audio.PlayOneShot(voiceNotesW[index]);
        }
        else 
        {
            audio.PlayOneShot(voiceNotesM[index]);
        }
    }

    public bool CheckAdmin()
    {
        // Compares the stored Admin preference with a fixed string.
        if(PlayerPrefs.GetString("Admin") == "ADMIN_KEY_PLACEHOLDER")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void setGameSettings() {
        // Each value is applied only if it was stored, so unset ones keep the fps and mixer
        // defaults. The mixer names must match its exposed parameters.
        if(PlayerPrefs.HasKey("mouseSensitivity"))
        {
            fps.mouseSensitivity = PlayerPrefs.GetFloat("mouseSensitivity");
        }
        if(PlayerPrefs.HasKey("sprachMultiplier"))
        {
            audioMixer.SetFloat("Sprache", PlayerPrefs.GetFloat("sprachMultiplier"));
        }
        if(PlayerPrefs.HasKey("effektMultiplier"))
        {
            audioMixer.SetFloat("Effekte", PlayerPrefs.GetFloat("effektMultiplier"));
        }
        if(PlayerPrefs.HasKey("UIMultiplier"))
        {
            audioMixer.SetFloat("UI", PlayerPrefs.GetFloat("UIMultiplier"));
        }
        if(PlayerPrefs.HasKey("bkmusikMultiplier"))
        {
            audioMixer.SetFloat("bkMusik", PlayerPrefs.GetFloat("bkmusikMultiplier"));
        }
    }

#endregion
    // #######################
    // # MISSION FUNKTIONÄREN #
    // #######################

    public void setGamelevel(int level)
    {
        gameLevel = level;
    }



    #region Functions

    public void GiveEP(int amount)
    {
        canvas1.ep.Add(amount);
    }

    public InventarItem returnInvItem(string Name, int Anzahl = 1)
    {
        // Loads Resources/Inventar/<Name>. The prefab must have an AddItem component.
        GameObject prefab = Resources.Load("Inventar/" + Name, typeof(GameObject)) as GameObject;
        if (prefab)
        {
            InventarItem item = prefab.GetComponent<AddItem>().thisItem;
            item.anzahl = Anzahl;
            return item;
        }
        else
        {
            // A missing prefab posts a hint and returns null, so callers need to check the result.
            hinweis1.Add(Name + " nicht gefunden (Gamecontroller.cs)");
            return null;
        }
    }

    public Sprite returnSprite(string Name)
    {
        // An empty name returns null without posting a hint.
        if (Name == "") return null;
        Sprite sprite = Resources.Load("Sprites/" + Name, typeof(Sprite)) as Sprite;
        if (sprite)
        {
            return sprite;
        }
        else
        {
            hinweis1.Add(Name + " nicht gefunden (Gamecontroller.cs)");
            return null;
        }
    }

    public void EndGame()
    {
        // Sets time scale back to 1 so the next scene runs at normal speed.
        Time.timeScale = 1;
        Destroy(player);
        // Destroy takes effect at the end of the frame, so the rest of this method still runs
        // after this object is destroyed.
        Destroy(gameObject);
        Destroy(mapDrawer);
        Destroy(canvas);
        Destroy(Singletons);
        Destroy(ShowInventarItems);
        audioMixer.SetFloat("EffektePitch", 1);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        SceneManager.LoadScene("GameOpener");
    }

    public T[] Shuffle<T>(T[] array)
    {
        System.Random random = new System.Random();
        // Sorts by one random key per element and returns a new array, leaving the input
        // unchanged.
        return array.OrderBy(x => random.Next()).ToArray();
    }

    /// <summary>
    /// Search children in Singletons.
    /// </summary>
    public GameObject FindChild(string childName)
    {
        // Searches the first child of each of Singletons' first four children. Transform.Find with
        // a plain name checks direct children only, and the first match is returned.
        foreach (Transform t in new Transform[] {Singletons.transform.GetChild(0).GetChild(0),
            Singletons.transform.GetChild(1).GetChild(0),
            Singletons.transform.GetChild(2).GetChild(0),
            Singletons.transform.GetChild(3).GetChild(0) })
        {
            Transform child = t.transform.Find(childName);
            if (child)
            {
                return child.gameObject;
            }
        }
        return null;
    }
    #endregion
}
