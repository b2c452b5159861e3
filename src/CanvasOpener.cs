/*
 * Menu-canvas helper that swaps the mouse cursor, hides the menu, quits the application and plays
 * UI sounds by index. Start copies the player and canvas references from the assigned
 * GameController and caches the AudioSource on this object. playSound works only after Start has
 * run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasOpener : MonoBehaviour
{
    public GameObject hinweisUpdate, player, canvas, Menu, gameOverlays;
    public hinweis1 hinweis1;
    public GameController gc;

    public List<Sprite> skins;

    public setPlayerSettingsafterLoad setPlayer;

    public GameObject[] toHideonEnable;

    public AudioClip[] UISounds;
    AudioSource audio;

    void Start()
    {
        StopAllCoroutines();
        CancelInvoke();
        player = gc.player;
        canvas = gc.canvas;

        audio = GetComponent<AudioSource>();
    }

    #region Cursor
    public void setPointerCursor(Texture2D cursor=null)
    {
        // The hotspot (11, 0) is 11 pixels right of the cursor image's top-left corner, and a null
        // texture brings back the system cursor.
        Cursor.SetCursor(cursor, new Vector2(11, 0), CursorMode.Auto);
    }

    public void resetCursor()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
    #endregion

    public void EndMenue()
    {
        Menu.SetActive(false);
    }

    public void EndKrok()
    {
        Application.Quit();
    }

    public void playSound(int audioIndex)
    {
        // audioIndex must be a valid index into UISounds.
        audio.PlayOneShot(UISounds[audioIndex]);
    }
}
