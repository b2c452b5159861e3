/*
 * On each enable, renders the main camera once into a 150 by 150 texture and writes it as a JPG to
 * Savegame/SavedThumb.jpg beside the application's data folder. It then shows the same image as
 * the sprite of this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CreateSavegameThumb : MonoBehaviour
{
    public Sprite NewSprite;

    private void OnEnable()
    {
        //If enabled, render the main camera into a small texture, save it and set it as sprite

        int resWidth = 150;
        int resHeight = 150;
        var rt = new RenderTexture(resWidth, resHeight, 24, RenderTextureFormat.ARGB32);
        rt.antiAliasing = 1;
        rt.filterMode = FilterMode.Point;
        Camera.main.targetTexture = rt;
        Camera.main.Render();
        var headshot = new Texture2D(resWidth, resHeight, TextureFormat.ARGB32, false);
        // ReadPixels copies from the active render texture, so the camera's target has to be made
        // active before reading.
        RenderTexture.active = rt;
        headshot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0, false);
        var bytes = headshot.EncodeToJPG(90);
        // File.WriteAllBytes throws if the Savegame folder does not exist.
        File.WriteAllBytes(Path.GetDirectoryName(Application.dataPath) + "/Savegame/SavedThumb.jpg", bytes);

        // reset defaults
        RenderTexture.active = null;
        // Clearing the target sends the main camera back to drawing on screen.
        Camera.main.targetTexture = null;
        rt.DiscardContents();
        Destroy(rt);

        //See https://answers.unity.com/questions/1161839/convert-pngs-to-sprites-c.html
        var loadedLayer = new Texture2D(resWidth, resHeight);
        ImageConversion.LoadImage(loadedLayer, bytes);
        // The sprite is built from the decoded JPG bytes. Its pivot is the bottom-left corner, and
        // at 150 pixels per unit it is one unit across.
        NewSprite = Sprite.Create(loadedLayer, new Rect(0, 0, headshot.width, headshot.height), new Vector2(0, 0), 150.0f);
        GetComponent<Image>().sprite = NewSprite;
        Destroy(headshot);
    }
}
