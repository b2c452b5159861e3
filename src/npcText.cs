/*
 * Shows an NPC's name and health bar briefly, then fades it out. Add colours the text and the bar
 * according to hostility. For a dead NPC it greys the label and moves it down; for a living one it
 * fills the bar by HP over TP. It then restarts the fade from full alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class npcText : MonoBehaviour
{
    CanvasGroup alpha;
    public Color initClr;
    public Color deadColor;
    Image balken;
    RectTransform rt;
    Vector2 initialPos;

    void Start()
    {
        alpha = GetComponent<CanvasGroup>();
        alpha.alpha = 0;
        balken = transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();

        initClr = GetComponent<Text>().color;
        rt = GetComponent<RectTransform>();
        initialPos = rt.anchoredPosition;
    }

    public void Add(string npcName, bool feindlich, float TP, float HP)
    {
        StopAllCoroutines();
        if (feindlich)
        {
            // Hostile NPCs are shown in red; all others use the text colour recorded at Start.
            GetComponent<Text>().color = balken.color = Color.red;
        }
        else
        {
            GetComponent<Text>().color = balken.color = initClr;
        }
        if (HP <= 0)
        {
            GetComponent<Text>().color = deadColor;
            transform.GetChild(0).gameObject.SetActive(false);
            // A dead NPC's label loses the bar and drops to half the screen height minus 170. For
            // example, on a 1080-pixel screen its y becomes -370.
            rt.anchoredPosition = new Vector2 (initialPos.x, - Screen.height/2 + 170);
            npcName = "† " + npcName;
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // For example, HP 30 out of TP 120 fills a quarter of the bar.
            balken.fillAmount = HP / TP;
            rt.anchoredPosition = initialPos;
        }
        GetComponent<Text>().text = npcName;
        
        alpha.alpha = 1;
        StartCoroutine(fadeOutHinweis());
    }

    IEnumerator fadeOutHinweis()
    {
        // Fading at 2 per second takes about half a second from full alpha.
        while (alpha.alpha > 0)
        {
            alpha.alpha -= Time.deltaTime * 2;
            yield return null;
        }
    }

    public void HideHinweis()
    {
        alpha.alpha = 0;
    }
}
