/*
 * Shows a timed hint text on a CanvasGroup, optionally with an image loaded from
 * Resources/Inventar, then fades it out. Add either shows the hint at once or, when there is a
 * positive show delay and the object is active, hands off to AddInvoked, which waits and then
 * repeats the same steps. Unless the hint is permanent, Clearhinweis is scheduled after the hide
 * delay and starts FadeOutHinweis, which lowers alpha each frame and then clears the text. Every
 * new hint cancels any pending hide and any running fade, so the newest hint stays visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class hinweis1 : MonoBehaviour
{
    GameController gc;

    Text text;
    CanvasGroup canvasGroup;
    Image hinweisBild;
    Sprite standardSprite;
    public float fadeOutSpeed = 3;

    public AudioClip goodNews;
    public AudioClip badNews;

    public bool mitBild = false;

    AudioSource audio;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        audio = transform.root.GetComponent<AudioSource>();
        // Expects the Text on the first child and, with mitBild, the Image on the second child.
        // The AudioSource is taken from the root object.
        text = transform.GetChild(0).GetComponent<Text>();
        if (mitBild)
        {
            hinweisBild = transform.GetChild(1).GetComponent<Image>();
            standardSprite = hinweisBild.sprite;
        }
    }

    void Start()
    {
        gc = GameController.Instance;
        text.text = "";
        canvasGroup.alpha = 0;
    }

    public void Add(string hinweisText, string spritename = "", float ausblendVerzoegerung = 2, float einblendVerzoegerung = 0, bool permanent = false, bool withAudio = true)
    {
        // Coroutines cannot run on an inactive object, so an inactive one shows the hint
        // immediately and ignores the delay.
        if (einblendVerzoegerung > 0 && gameObject.activeInHierarchy)
        {
            StartCoroutine(AddInvoked(hinweisText, spritename, ausblendVerzoegerung, einblendVerzoegerung, permanent));
            return;
        }

        canvasGroup.alpha = 1;
        text.text = hinweisText;
        

        CancelInvoke("Clearhinweis");
        StopCoroutine("FadeOutHinweis");

        if (mitBild)
        {
            if (spritename != "")
            {
                hinweisBild.sprite = Resources.Load("Inventar/" + spritename, typeof(Sprite)) as Sprite;
            }
            else
            {
                hinweisBild.sprite = standardSprite;
            }
            if (withAudio && hinweisText != "")
            {
                // A sprite named Erschrocken plays sound 4 from canvas1. Any other hint with text
                // plays sound 3.
                if (spritename == "Erschrocken")
                {
                    gc.canvas1.playSound(4);
                }
                else
                {
                    gc.canvas1.playSound(3);
                }
            }
        }

        if (!permanent)
        {
            Invoke("Clearhinweis", ausblendVerzoegerung);
        }

        if (goodNews) {AudioSource.PlayClipAtPoint(goodNews, transform.position);}
    }

    private void Clearhinweis()
    {
        // A fade needs an active object, so an inactive one is hidden at once instead.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("FadeOutHinweis");
        }
        else
        {
            canvasGroup.alpha = 0;
        }
    }

    /// <summary>
    /// Replaces the text only when a non-empty string is passed and always returns the current
    /// text, so calling it with no argument simply reads the text.
    /// </summary>
    public string hinweistext(string htext = "")
    {
        if (htext != "")
        {
            text.text = htext;
        }
        return text.text;
    }

    IEnumerator FadeOutHinweis()
    {
        float alpha = canvasGroup.alpha;
        // With fadeOutSpeed 3, a fully visible hint fades out in about a third of a second.
        while (alpha >= 0)
        {
            canvasGroup.alpha = alpha;
            yield return null;
            alpha -= Time.deltaTime * fadeOutSpeed;
        }
        // The loop stops once the computed alpha drops below 0 without applying that value, so 0
        // is set here explicitly.
        canvasGroup.alpha = 0;
        text.text = "";
    }

    IEnumerator AddInvoked(string hinweisText, string spritename, float aus, float ein, bool permanent = false)
    {
        yield return new WaitForSeconds(ein);

        if (spritename == "Erschrocken") { gc.canvas1.playSound(4); }

        canvasGroup.alpha = 1;
        text.text = hinweisText;

        CancelInvoke("Clearhinweis");
        StopCoroutine("FadeOutHinweis");

        if (mitBild)
        {
            if (spritename != "")
            {
                hinweisBild.sprite = Resources.Load("Inventar/" + spritename, typeof(Sprite)) as Sprite;
            }
            else
            {
                hinweisBild.sprite = standardSprite;
            }
        }

        if (goodNews != null && audio)
        {
            print("Good News");
            audio.PlayOneShot(goodNews);
        }

        if (!permanent)
        {
            Invoke("Clearhinweis", aus);
        }
    }

    void OnDisable()
    {
        // Disabling stops the hide timer and any fade, so the hint is hidden and its text cleared
        // immediately.
        canvasGroup.alpha = 0;
        text.text = "";
        CancelInvoke("Clearhinweis");
        StopAllCoroutines();
    }
}
