/*
 * Loads a sprite from Resources on start; it stays null if no sprite matches.
 */
using UnityEngine;

public class TestSpriteLoading : MonoBehaviour {
    public Sprite sprite;
	// Use this for initialization
	void Start () {
        sprite =  Resources.Load("Inventar/MumieUI", typeof(Sprite)) as Sprite;
    }
}
