/*
 * A frog duet paid for with one Taler. If the Taler can't be removed from the inventory, PlayDuett
 * only posts a hint. After payment it fires DuettStart, plays a clip, removes the tag and hides
 * the children of both levers. One second later MusikFrosch plays sound 10. After 18 seconds
 * clearHinweis fires DuettEnd, sets the tag back to actionable and shows the lever children again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DuetFrosch : MonoBehaviour
{
    private GameController gc;
    public Aktion aktion;
    public MusikFrosch musikFrosch;
    public LightSoftOn lightSoftOn;
    public AudioClip clip;
    public GameObject linkerHebel;
    public GameObject rechterHebel;

    public UnityEvent DuettStart;
    public UnityEvent DuettEnd;

    private void Start()
    {
        gc = GameController.Instance;
    }

    public void PlayDuett()
    {
        if (gc.inventar.Remove("Taler"))
        {
            DuettStart.Invoke();
            AudioSource.PlayClipAtPoint(clip, transform.position);
            tag = "Untagged";
            Invoke("startDuett", 1f);
            Invoke("clearHinweis", 18f);
            // The lever children stay hidden until clearHinweis runs, 18 seconds later.
            foreach (Transform item in linkerHebel.transform)
            {
                item.gameObject.SetActive(false);
            }
            foreach (Transform item in rechterHebel.transform)
            {
                item.gameObject.SetActive(false);
            }
        }
        else
        {
            gc.hinweis1.Add("Du bist leider pleite!");}
        }
    

    private void startDuett()
    {
        musikFrosch.playSound(10);
    }

    private void clearHinweis()
    {
        DuettEnd.Invoke();
        tag = "actionable";
        foreach (Transform item in linkerHebel.transform)
        {
            item.gameObject.SetActive(true);
        }
        foreach (Transform item in rechterHebel.transform)
        {
            item.gameObject.SetActive(true);
        }
    }
}
