using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Zielfadenkreuz mit Infobox wird bei NPCs eingeblendet (siehe Floor64->LookAtInfoRotateNPC)
public class ZielfadenkreuzNPC : MonoBehaviour
{
    private CanvasGroup alpha; //Transparenz
    private bool coroutineRunning; //FadeOut läuft, falls true
    public bool visible;
    
    void Start()
    {
        alpha = GetComponent<CanvasGroup>();
        alpha.alpha = 0;
    }


    //Zielkreuz + Infobox anzeigen,wenn in Hit ist
    public void Show()
    {
        // Cancels a running fade so the cross stays fully visible.
        StopAllCoroutines();
        coroutineRunning = false;
        alpha.alpha = 1;

        visible = true;
    }

    //FadeOut, wenn nicht mehr im Hit
    public void Hide()
    {
        if (!coroutineRunning)
        {
            // A fade starts only from full opacity.
            if (alpha.alpha == 1)
            {
                StartCoroutine(fadeOutHinweis());
            }
        }

        coroutineRunning = true;

        visible = false;

    }

    IEnumerator fadeOutHinweis()
    {
        while (alpha.alpha > 0)
        {
            // Fades 3 per second, so from 1 to 0 in about a third of a second.
            alpha.alpha -= Time.deltaTime * 3;
            yield return null;
        }

        coroutineRunning = false;
    }
}
