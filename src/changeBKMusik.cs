/*
 * Change swaps the GameController background music to clip, skipping the call when that clip is
 * already assigned.
 */
using UnityEngine;

public class changeBKMusik : MonoBehaviour {

    GameController gc;
    public AudioClip clip;

    void Start () {

        gc = GameController.Instance;
		
	}

    public void Change()
    {
        if (gc.Hintergrundmusik.audio.clip != clip)
            gc.Hintergrundmusik.changeBKSound(clip);
    }
}
