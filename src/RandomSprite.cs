/*
 * Puts one sprite, chosen at random from the list, on the Image at start and then removes this
 * component, so the choice happens once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomSprite : MonoBehaviour
{
    public List<Sprite> sprites;

    void Start()
    {
        // The upper bound of the integer Random.Range is exclusive, so each index of the list can
        // be picked.
        GetComponent<Image>().sprite = sprites[Random.Range(0, sprites.Count)];
        Destroy(this);
    }
}
