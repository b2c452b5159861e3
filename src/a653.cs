/*
 * Toggles its SpriteRenderer on each Inventar.Brilleauf event. It subscribes in Start and
 * unsubscribes in OnDestroy, so a destroyed object is not called back.
 */
using UnityEngine;

public class a653 : MonoBehaviour {

    SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {

        Inventar.Brilleauf += brilleAuf;

        spriteRenderer = GetComponent<SpriteRenderer>();
	}

    void OnDestroy()
    {
        Inventar.Brilleauf -= brilleAuf;
    }


    void brilleAuf(Inventar inventar)
    {
        if(spriteRenderer)
        {
            spriteRenderer.enabled = !spriteRenderer.enabled;
        }
    }
}
