/*
 * Takes a thumbnail each time the panel is enabled. A temporary camera at the main camera's pose
 * renders into a 100 by 100 render texture. The pixels are read into a texture, encoded as JPEG at
 * quality 90 and written as SavedThumb.jpg into the data folder. Everything created here is
 * destroyed again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class PanelNeuenSpielstanderstellen : MonoBehaviour
{
    void OnEnable()
    {
        GameObject go = new GameObject("Cool GameObject made from Code");
        Camera cameraObject = Camera.main;
        go.AddComponent<Camera>();
        go.transform.position = cameraObject.transform.position;
        go.transform.rotation = cameraObject.transform.rotation;

        int resWidth = 100;
        int resHeight = 100;

        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24, RenderTextureFormat.ARGB32);
        rt.antiAliasing = 4;
        go.GetComponent<Camera>().targetTexture = rt;
        go.GetComponent<Camera>().Render();

        Texture2D texMapdata = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        // ReadPixels reads from the active render texture, so it must be set before the read and
        // cleared afterwards.
        RenderTexture.active = rt;
        texMapdata.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0, false);


        byte[] data = texMapdata.EncodeToJPG(90);
        Destroy(texMapdata);
        File.WriteAllBytes(Application.dataPath + "/SavedThumb.jpg", data);//Bytes die ausgelesenen Pixels
        RenderTexture.active = null;
        // The camera lets go of the render texture before that texture is destroyed.
        go.GetComponent<Camera>().targetTexture = null;
        rt.DiscardContents();
        Destroy(rt);
        Destroy(go);
    }
}
