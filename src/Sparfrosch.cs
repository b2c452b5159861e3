using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Sparfrosch : MonoBehaviour
{
    private GameController gc;
    public int maxFüllung = 15;
    public int füllung;
    public float callEventAfter = 1f;

    AudioSource audio;
    public AudioClip clip;
    public UnityEvent gespendet;

    void Start()
    {
        gc = GameController.Instance;
        audio = GetComponent<AudioSource>();
    }

    public void TalerEinwurf()
    {
        if (füllung >= maxFüllung)
        {
            gc.hinweis1.Add("Der Sparfrosch ist voll", "", 2f, 0, false, true);
            return;
        }
        if (gc.inventar.Remove("Taler", 1))
        {
            audio.PlayOneShot(clip);
            füllung++;
            Invoke("startEvent", callEventAfter);
            tag = "Untagged";

        }
        else
        {
            gc.hinweis1.Add("Du bist leider pleite!", "", 2f, 0, false, true);
        }
    }

    private void startEvent()
    {
        gespendet.Invoke();
    }

}
