/*
 * Captures a render texture into a Texture2D and writes it as a PNG into a save folder next to the
 * data folder. Restor copies that cached texture back into the render texture, and pressing L
 * triggers it.
 */
using UnityEngine;

public class SaveRenderTexture : MonoBehaviour
{
    public RenderTexture renderTexture;
    public RenderTexture rt ;


    public Texture2D texture;
    public void Save(string saveGamename)
    {
        string filename = "mittlereEbene.png";


        if (!texture)
        {
            // Created once at the render texture's size, then reused by later saves and by Restor.
            texture = new Texture2D(renderTexture.width, renderTexture.height);
        }

        // ReadPixels reads from whatever render texture is active, so it must be set first and
        // cleared afterwards.
        RenderTexture.active = renderTexture;
        texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture.Apply();
        RenderTexture.active = null;
        byte[] bytes;
        try
        { bytes = texture.EncodeToPNG(); }
        catch (UnityException)
        {
            Debug.LogError("Texture not readable. Enable 'Read/Write' in Import Settings, or read it from a RenderTexture.");
            return;
        }
        if (bytes == null)
        {
            Debug.LogError("Failed to encode texture to PNG.");
            return;
        }
        // The folder is the save game name under the directory holding the data folder. The file
        // name is fixed, so each save overwrites the earlier image in that folder.
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.dataPath) + "/" + saveGamename, filename), bytes);

    }

    /// <summary>
    /// Restores from the texture held in memory, not from the file on disk, so only what was last
    /// captured or assigned comes back.
    /// </summary>
    public void Restor()
    {
        RenderTexture.active = renderTexture;
         

        //reload


        Graphics.Blit(texture, renderTexture);

        RenderTexture.active = null;

    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            Restor();

        }

    }

}
