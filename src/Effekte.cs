/*
 * Start builds EffekteText from the AddItem's values. Damage is shown only when above zero, health
 * only when nonzero with its sign, and poison only when nonzero. Weight and value are always
 * shown, and all parts are joined with " | ". count is run as a coroutine and posts that text to
 * hinweisEffekte. check clears started again so that a later count can schedule another check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Effekte : MonoBehaviour
{
    public string EffekteText;
    public UnityEvent raycastCall;
    private float zeit = 0;
    private bool started;

    // Start is called before the first frame update
    private void Start()
    {
        AddItem item = GetComponent<AddItem>();
        if (item)
        {
            EffekteText = "";
            List<string> Eff = new List<string>();
            if (item.thisItem.Schaden > 0)
            {
                Eff.Add("Schdn: " + item.thisItem.Schaden.ToString());
            }
            if (item.thisItem.HP > 0)
            {
                Eff.Add("Gesund: +" + item.thisItem.HP.ToString());
            }
            if (item.thisItem.HP < 0)
            {
                Eff.Add("Gesund: " + item.thisItem.HP.ToString());
            }
            if (item.thisItem.Poisen != 0)
            {
                Eff.Add("Vergiftung: " + item.thisItem.Poisen.ToString());
            }
            Eff.Add("Gw. " + item.thisItem.Gewicht.ToString());
            Eff.Add("Wert " + item.thisItem.Wert.ToString());
            // Eff always has at least the weight and value entries, so the last index is valid.
            // Example: Schaden 5, HP -3, Gewicht 2, Wert 10 gives "Schdn: 5 | Gesund: -3 | Gw. 2 |
            // Wert 10".
            for (int i = 0; i < Eff.Count - 1; i++)
            {
                EffekteText = EffekteText + Eff[i] + " | ";
            }
            EffekteText = EffekteText + Eff[Eff.Count - 1];
        }
    }

    /// <summary>
    /// Each call adds one frame's time to zeit. The text is posted only once zeit passes one second.
    /// </summary>
    public IEnumerator count()
    {
        // zeit is never lowered here, so once it passes one second every later call posts the text
        // again.
        zeit += Time.deltaTime;
        yield return null;
        if (zeit > 1.0f)
        {
            GameController.Instance.hinweisEffekte.Add(EffekteText);
        }
        if (!started)
        {
            StartCoroutine(check());
        }
        started = true;
    }

    /// <summary>
    /// Runs at most once per 1.1 seconds because started blocks new checks. It stops coroutines and
    /// resets zeit only when zeit is negative.
    /// </summary>
    private IEnumerator check()
    {
        yield return new WaitForSeconds(1.1f);
        started = false;
        if (zeit < 0f)
        {
            StopAllCoroutines();
            zeit = 0;
        }
    }
}
