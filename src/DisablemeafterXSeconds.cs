using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisablemeafterXSeconds : MonoBehaviour
{
    public int activateTime;

    public int deactivateTime = 5;

    private Image image;

    private float a;

    private void Awake()
    {
        // Both timers count from Awake, not from each other.
        Invoke("activate", activateTime);
        Invoke("deactivate", deactivateTime);
        image = GetComponent<Image>();
    }

    private void activate()
    {
        gameObject.SetActive(true);
        if ((bool)image) image.enabled = true;
    }

    private void deactivate()
    {
        if ((bool)image)
        {
            a = image.color.a;
            StartCoroutine(fadeout());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator fadeout()
    {
        // Alpha falls by 0.5 per second, so a fully opaque image fades in about 2 seconds before
        // the object is destroyed.
        a -= Time.deltaTime/2;
        image.color = new Color(image.color.r, image.color.g, image.color.b, a);

        yield return null;

        if (a > 0)
        {
            StartCoroutine(fadeout());
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
