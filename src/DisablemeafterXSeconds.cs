/*
 * Awake schedules activate after activateTime seconds and deactivate after deactivateTime seconds.
 * deactivate destroys the object at once when it has no Image. With an Image, fadeout lowers the
 * alpha every frame and then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisablemeafterXSeconds : MonoBehaviour
{
    public int activateTime;

    public int deactivateTime = 5;

    private Image image;

    private float alpha;

    private void Awake()
    {
        Invoke("activate", activateTime);
        Invoke("deactivate", deactivateTime);
        image = GetComponent<Image>();
    }

    private void activate()
    {
        gameObject.SetActive(true);
        if (image) image.enabled = true;
    }

    private void deactivate()
    {
        if (image)
        {
            alpha = image.color.a;
            StartCoroutine(fadeout());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator fadeout()
    {
        // Lowers alpha by half the frame time each frame, so an opaque image (alpha 1) fades out
        // in about two seconds.
        alpha -= Time.deltaTime/2;
        image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);

        yield return null;

        if (alpha > 0)
        {
            StartCoroutine(fadeout());
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
