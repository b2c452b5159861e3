/*
 * Fades its CanvasGroup from transparent to opaque after fadeInafter seconds, waits fadeOutafter
 * seconds, then fades out and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fadeInOut : MonoBehaviour
{
    public int fadeInafter;
    public int fadeOutafter;
    public CanvasGroup canvasGroup;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("fadeIn", fadeInafter);
        
        // A CanvasGroup is added when none exists. The Invoke above runs later, so the group is
        // ready by then.
        canvasGroup = GetComponent<CanvasGroup>();
        if (!canvasGroup)
        {
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }

        canvasGroup.alpha = 0;
    }

    void fadeIn()
    {
        StartCoroutine(fadein());
    }
    void fadeOut()
    {
        StartCoroutine(fadeout());
    }

    IEnumerator fadein()
    {
        // Each step adds one frame's deltaTime and starts a fresh coroutine until alpha reaches 1,
        // so a fade takes about one second.
        canvasGroup.alpha += Time.deltaTime ;
        yield return null;
        
        if (canvasGroup.alpha < 1)
        {
            StartCoroutine(fadein());
        }
        else
        {
            Invoke("fadeOut", fadeOutafter);
        }

        
    }
    
    IEnumerator fadeout()
    {
        canvasGroup.alpha -= Time.deltaTime ;
        yield return null;
        
        if (canvasGroup.alpha > 0)
        {
            StartCoroutine(fadeout());
        }
        else
        {
            Destroy(gameObject);
        }

        
    }
}
