/*
 * Holds references to the in-game UI pieces: menu, overlays, crosshairs, compass, health and
 * poison displays, hint panels, experience and map. Other scripts reach these through it. At start
 * it hides the menu, shows the overlays and restores the compass transparency from player
 * preferences. Its helpers play UI sounds, open the item detail views, switch the mouse cursor and
 * pass menu and game-end requests to the player and the game controller.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;

public class Canvas1 : MonoBehaviour
{

    GameController gc;

    public GameObject npcText;
    public GameObject player;
    public Player playerScript;
    public GameObject Menu;
    public GameObject gameOverlays;
    public GameObject DialogUI;

    public GameObject zielfadenkreuz;
    public GameObject zielfadenkreuzNPC;
    public GameObject Kompass;
    public GameObject NPCanzeiger;
    public GameObject mapDrawer;


    public GameObject UIshowRoom;
    public GameObject InvShowRoom;
    public GameObject Notiz;

    public Slider health;
    public Slider HealthUI;
    public ShowInventarItems showInventarItems;
    public Image poisen;
    public Image poisenUI;
    public Image weaponUI;
    public Image playerSkin;
    public setPlayerSettingsafterLoad setPlayer;
    public PostProcessingProfile PostNormal;

    public hinweis1 hinweis;
    public hinweis1 hinweis1;
    public hinweis1 hinweisUse;

    public EP ep;

    public Karte karte;

    public AudioClip[] UISounds;
    public AudioClip[] BKSounds;

    AudioSource audio;
    public List<Sprite> skins;

    // Use this for initialization
    void Start()
    {
        gc = GameController.Instance;

        Menu.SetActive(false);
        gameOverlays.SetActive(true);

        audio = GetComponent<AudioSource>();

        // Without a stored value, the compass group keeps its scene alpha.
        if (PlayerPrefs.HasKey("kompassAlpha"))
        {
            Kompass.transform.parent.GetComponent<CanvasGroup>().alpha = PlayerPrefs.GetFloat("kompassAlpha");
        }
    }

    public void playSound(int audioIndex)
    {
        // Skips a UI sound while one is still playing, so rapid clicks do not overlap; audioIndex
        // must be within UISounds.
        if (audio && !audio.isPlaying)
        {
            audio.PlayOneShot(UISounds[audioIndex]);
        }
    }

    /// <summary>
    /// Both show-room objects get the item before they are activated, so each has it when enabled.
    /// </summary>
    public void showInventarDetails(InventarItem Item)
    {
        UIshowRoom.GetComponent<UIshowRoom>().Item = Item;
        UIshowRoom.SetActive(true);
        InvShowRoom.GetComponent<inventarShowroom>().Item = Item;
        InvShowRoom.SetActive(true);
    }

    /// <summary>
    /// Stops pending Invokes and coroutines of this component when it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        CancelInvoke();
        StopAllCoroutines();
    }

    public void toggleMenu()
    {
        playerScript.ToggleMenue();
    }

    public void setPointerCursor(Texture2D cursor = null)
    {
        // The hotspot is 11 pixels right of the texture's top-left corner; a null texture uses the
        // system cursor.
        Cursor.SetCursor(cursor, new Vector2(11, 0), CursorMode.Auto);
    }

    public void resetCursor()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void EndGame()
    {
        gc.EndGame();
    }
}
