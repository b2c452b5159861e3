/*
 * Handles the player's keyboard and mouse input each frame and switches between play and the
 * in-game menu. Start loads saved settings from PlayerPrefs: the menu key, the screenshot scale,
 * the brightness and the item hotkeys 1 to 9. Update handles input only while a key is held and
 * keySperre is false. Most commands end the frame's input handling, and otherwise the digit
 * hotkeys are checked. StartMenue and EndMenue work as a pair: opening frees the cursor, hides the
 * overlays, swaps the post-processing profile, lowers the mixer volumes and slows time, and
 * closing restores each of these and clears keySperre. Shared objects come from the GameController
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using System;
using System.IO;

public class Player : MonoBehaviour
{
    public string Spielername = "Albrecht";
    public int playerLevel = 1;
    public KeyCode menueKey = KeyCode.Tab;
    GameController gc;
    public playerValues plv;
    public GameObject canvas;
    public GameObject gameOverlays; //gUI
    public GameObject DialogUI;
    public Canvas1 canvas1;
    public PostProcessingProfile PostNormal;
    public PostProcessingProfile Menue;

    public GameObject waffe;
    public string Spielerskin;
    /// <summary>
    /// Name of an item chosen for use; while it is non-empty, the menu key cancels it instead of
    /// opening the menu.
    /// </summary>
    public string useItem;
    public bool weaponActive;
    public bool s;

    public bool unlock;
    public int szenen;
    public int screenshotmultiplikator;
    public int i;

    public AudioMixer audioMixer;
    public bool Admin;

    /// <summary>
    /// While true, Update ignores all input; it is set through setKeysperre and cleared by
    /// EndMenue.
    /// </summary>
    public bool keySperre;
    public Schusswaffe schusswaffe;
    public Hiebwaffe hiebwaffe;
    public GameObject actionCam;
    public GameObject speicherobjekt;
    public float Starttime;
    public float Playtime;



    public List<hotkey> hotkeys;


    // Use this for initialization
    void Start()
    {
        // A second Player in the scene removes its own GameObject; Destroy takes effect at the end
        // of the frame, so the rest of Start still runs on that copy.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        gc = GameController.Instance;
        Cursor.visible = false; //Cursor ausschalten
        Cursor.lockState = CursorLockMode.Locked; // für die Mitte des Bildschirms festnageln.

        Starttime = Time.time;

        // References left empty in the Inspector are taken from the GameController's canvas.
        if (!gameOverlays) { gameOverlays = gc.canvas1.gameOverlays; }
        if (!DialogUI) { DialogUI = gc.canvas1.DialogUI; }

        //Playerprefs für Hotkeys:


        //menue Hotkey
        if (PlayerPrefs.HasKey("menueKey"))
        {
            // The stored string must be a KeyCode name such as "Tab"; Enum.Parse throws on any
            // other text.
            menueKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("menueKey"));
        }
        screenshotmultiplikator = PlayerPrefs.GetInt("screenshotMultiplier", screenshotmultiplikator);
        // The stored brightness (Helligkeit) reaches the game view when a level starts.
        if (PlayerPrefs.HasKey("Gamma"))
        {
            // The color-grading settings are read, changed and assigned back as a whole so the
            // profile takes the saved exposure.
            var lo = PostNormal.colorGrading.settings;
            lo.basic.postExposure = PlayerPrefs.GetFloat("Gamma");
            PostNormal.colorGrading.settings = lo;
        }
        // PlayerPrefs keys "1" to "9" each hold an item name; a saved key "3" becomes hotkey(3,
        // that name), and a missing key leaves that digit unbound.
        for (int i = 1; i < 10; i++)
        {
            if (PlayerPrefs.HasKey(i.ToString()))
            {
                hotkeys.Add(new hotkey(i, PlayerPrefs.GetString(i.ToString())));
            }
        }
    }

    void Update()
    {



        // Each branch below ends with return, so only one command runs per frame; only the G
        // branch goes on to the hotkey loop.
        if (Input.anyKey && !keySperre)
        {
            // A click is ignored while the menu is open; otherwise it also re-locks the cursor and
            // turns the FPS controller back on, for example after the admin unlock.
            if (Input.GetButtonDown("Fire1") && !gc.canvas1.Menu.activeSelf)
            {
                //Feuern der Waffe
                Cursor.visible = false; //Cursor ausschalten
                Cursor.lockState = CursorLockMode.Locked; // für die Mitte des Bildschirms festnageln.
                gc.fps.enabled = true;
                

                // The weapon is chosen by the held object's name: "Pistole" fires schusswaffe,
                // "Knüppel" or "Rohr" swings hiebwaffe, and any other name does nothing.
                if (waffe)
                {
                    if (waffe.name == "Pistole")
                    {
                        schusswaffe.angreifen();


                    }
                    if (waffe.name == "Knüppel" || waffe.name == "Rohr")
                    {
                        hiebwaffe.angreifen();
                    }
                }
                return;
            }
            else if (Input.GetKeyDown(menueKey) && !DialogUI.activeSelf)
            {
                // While an item is waiting to be used, the menu key cancels it and blanks the use
                // hint. The key does nothing while a dialog is shown.
                if (useItem == "")
                {
                    ToggleMenue();
                    canvas1.npcText.GetComponent<npcText>().HideHinweis();
                }
                else
                {

                    useItem = "";
                    canvas1.hinweisUse.Add("", "", 2, 0, false, true);
                }
                return;
            }
            else if (Input.GetKeyDown(KeyCode.Q) && Admin)
            {
                // Admin only: Q switches between a free, visible cursor with the FPS controller
                // off and the normal locked look.
                unlock = !unlock;
                gc.hinweis1.Add("Lock: " + unlock.ToString(), "", 2, 0, false, true);
                if (unlock)
                {
                    Cursor.visible = true;
                    Cursor.lockState = CursorLockMode.None;
                    gc.fps.enabled = false;
                }
                else
                {
                    Cursor.visible = false; //Cursor ausschalten
                    Cursor.lockState = CursorLockMode.Locked; // für die Mitte des Bildschirms festnageln.
                    gc.fps.enabled = true;

                }
                return;
            }
            else if (Input.GetKeyDown(KeyCode.F5))
            {
                gc.speichern.Speichere();
                return;
            }
            else if (Input.GetKeyDown(KeyCode.F6))
            {
                gc.speichern.laden();
                return;
            }
            else if (Input.GetKeyDown(KeyCode.C))
            {
                //Empty console
                var type = Type.GetType("UnityEditor.LogEntries, UnityEditor.dll");
                // Outside the editor this type lookup gives null, so C does nothing.
                if (type != null)
                {
                    var method = type.GetMethod("Clear", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    method.Invoke(null, null);
                }
                return;
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                // Holding Left Alt hides the overlays (alpha 0) to keep them out of the shot;
                // gameoverlaysActive shows them again 0.8 s later.
                if (Input.GetKey(KeyCode.LeftAlt))
                {
                    gc.canvas1.gameOverlays.GetComponent<CanvasGroup>().alpha = 0f;
                }
                DateTime currentDate = DateTime.Now;
                // The name follows yyyy-MM-dd_HH-mm-ss.png, so two shots taken in the same second
                // get the same name.
                string iso_8601_DateTimeString = currentDate.ToString("yyyy-MM-dd_HH-mm-ss") + ".png";
                // The target is a Media folder beside the folder that holds Application.dataPath,
                // with backslashes turned into forward slashes.
                string dataPath = (Path.GetDirectoryName(Application.dataPath)).Replace(@"\", "/") + "/Media/";

                // screenshotmultiplikator scales the resolution; a value of 2 on a 1920x1080
                // screen gives a 3840x2160 image.
                ScreenCapture.CaptureScreenshot(dataPath + iso_8601_DateTimeString, screenshotmultiplikator);
                // The message reports only whether the folder exists; the capture call was made
                // either way.
                if (Directory.Exists(dataPath))
                {
                    gc.hinweis1.Add("Screenshot aufgenommen:\n" + dataPath + iso_8601_DateTimeString, "", 4, 0.8f, false, true);
                }
                else
                {
                    gc.hinweis1.Add("Pfad nicht gefunden:\n" + dataPath, "", 3, 0.5f, false, true);
                }
                Invoke("gameoverlaysActive", 0.8f);
                return;
            }
            else if (Input.GetKeyDown(KeyCode.PageUp) && Admin)
            {
                //DEBUG speedUp
                Time.timeScale += 0.1f;
                // Each press changes the time scale by 0.1, so three PageUp presses from 1 give
                // 1.3.
                gc.hinweis1.Add("Time Scale: " + Time.timeScale, "", 2, 0, false, true);
                return;
            }
            else if (Input.GetKeyDown(KeyCode.PageDown) && Admin)
            {
                Time.timeScale -= 0.1f;
                gc.hinweis1.Add("Time Scale: " + Time.timeScale, "", 2, 0, false, true);
                return;
            }
            else if (Input.GetKeyDown(KeyCode.G) && Admin)
            {
                string hs = "";
                foreach (hotkey h in hotkeys)
                {
                    hs += h.Number.ToString() + ":" + h.ItemName + " | ";
                }
                gc.hinweis1.Add(hs, "", 2, 0, false, true);

            }



            //HOTKEYS:
            foreach (hotkey h in hotkeys)
            {
                // While the menu is open, no hotkey fires.
                if (gc.canvas1.Menu.activeSelf)
                {
                    break;
                }
                // Input.inputString holds the characters typed this frame, so a hotkey matches
                // only when its digit is the only character typed.
                string keyString = Input.inputString;

                if (h.Number.ToString() == keyString)
                {
                    // The bound item is looked up by name with a count of 1 and passed to the
                    // inventory's Use.
                    gc.inventar.Use(gc.returnInvItem(h.ItemName, 1), null);
                    return;
                }

            }
        }
    }

    /// <summary>
    /// The menu's active flag decides the direction, so repeated calls alternate.
    /// </summary>
    public void ToggleMenue()
    {

        if (gc.canvas1.Menu.activeSelf) {
            EndMenue();
            } else { StartMenue(); }

    }

    public void StartMenue()
    {
        
        // Looking and raycasting are switched off on the main camera, and the cursor is freed for
        // clicking menu items.
        Camera.main.GetComponent<raycast>().enabled = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        if (waffe ) {
            // The pistol's script is turned off so that clicks in the menu don't fire it.
            if (waffe.name == ("Pistole")) { waffe.GetComponent<Schusswaffe>().enabled=false; }
        }
        gameOverlays.SetActive(false);
        gc.canvas1.Menu.SetActive(true);
        gc.fps.enabled = false;
        Camera.main.GetComponent<PostProcessingBehaviour>().profile = Menue;
        // Mixer levels drop below their saved values: effects and speech by 15, background music
        // by 5. Effects pitch halves, and time runs at a tenth of normal speed.
        audioMixer.SetFloat("Effekte", PlayerPrefs.GetFloat("effektMultiplier") - 15);
        audioMixer.SetFloat("Sprache", PlayerPrefs.GetFloat("sprachMultiplier") - 15);
        audioMixer.SetFloat("bkMusik", PlayerPrefs.GetFloat("bkmusikMultiplier") - 5);

        audioMixer.SetFloat("EffektePitch", 0.5f);
        Time.timeScale = 0.1f;
    }

    /// <summary>
    /// Returns false and changes nothing when the menu is closed, so callers can tell whether it
    /// closed something.
    /// </summary>
    public bool EndMenue()
    {
        if (!gc.canvas1.Menu.activeSelf) {
            return false;
        }
        gc.canvas1.Menu.SetActive(false);
        
        // These components are reached through the first child, so the camera that StartMenue
        // found as Camera.main is expected to be child 0.
        transform.GetChild(0).GetComponent<raycast>().enabled = true;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

        gameOverlays.SetActive(true);

        Time.timeScale = 1f;
        transform.GetChild(0).GetComponent<PostProcessingBehaviour>().profile = PostNormal;
        gc.fps.enabled = true;
        keySperre = false;
        Cursor.lockState = CursorLockMode.Locked; // für die Mitte des Bildschirms festnageln.
        canvas1.karte.KarteAlpha(0f);

        audioMixer.SetFloat("EffektePitch", 1);
        // The mixer goes back to the saved values without the menu offsets.
        audioMixer.SetFloat("Effekte", PlayerPrefs.GetFloat("effektMultiplier"));
        audioMixer.SetFloat("Sprache", PlayerPrefs.GetFloat("sprachMultiplier"));
        audioMixer.SetFloat("bkMusik", PlayerPrefs.GetFloat("bkmusikMultiplier"));

        if (waffe)
        {
            if (waffe.name == ("Pistole")) { waffe.GetComponent<Schusswaffe>().enabled = true; }
        }

        return true;
    }

    void gameoverlaysActive()
    {
        gc.canvas1.gameOverlays.GetComponent<CanvasGroup>().alpha = 1f;
    }

    /// <summary>
    /// Lets other components block or unblock all input that Update handles.
    /// </summary>
    public void setKeysperre(bool set)
    {
        keySperre = set;
    }
}
