using UnityEngine;
using System.IO;

public class IMG2Sprite : MonoBehaviour {

	/// <summary>
	/// Pivot (0,0) puts the sprite origin at its bottom-left corner.
	/// </summary>
	public static Sprite LoadNewSprite(string FilePath, float PixelsPerUnit = 100.0f, SpriteMeshType spriteType = SpriteMeshType.Tight) {

		Texture2D SpriteTexture = LoadTexture(FilePath);
		if (SpriteTexture == null) return null; // unreadable or missing file: no sprite
		Sprite NewSprite = Sprite.Create(SpriteTexture, new Rect(0, 0, SpriteTexture.width, SpriteTexture.height), new Vector2(0, 0), PixelsPerUnit, 0, spriteType);
		return NewSprite;
	}

	public static Texture2D LoadTexture(string FilePath) {
		// Load a PNG or JPG file from disk to a Texture2D
		// Returns null if load fails
		if (File.Exists(FilePath)) {
			byte[] FileData = File.ReadAllBytes(FilePath);
			// The 2x2 size is only a placeholder; LoadImage resizes the texture to the image. Null
			// is returned for a missing or unreadable file.
			Texture2D Tex2D = new Texture2D(2, 2); // Create new "empty" texture
			if (Tex2D.LoadImage(FileData)) // Load the imagedata into the texture (size is set automatically)
				return Tex2D; // If data = readable -> return texture
			Destroy(Tex2D); // unreadable data: the placeholder texture is not kept
		}
		return null; // Return null if load failed
	}
}
