/*
 * Runs an NPC that watches the player and talks to them. A once-per-second checkDistance loop
 * compares the player's distance and angle with the two thresholds, which triggers the roll-down,
 * the belly flop and repeating "Ahaa" lines. startDialog stops that loop and hands control to the
 * Dialog component, and Verabschiedung starts the loop again when the dialog ends. Hits from the
 * player make it angry, which blocks dialog, and each hit lengthens the calm-down time. The other
 * public methods play random voice lines when the audio source is free.
 */
using System.Collections;
using UnityEngine;

public class Enzyclop : MonoBehaviour
{
    GameController gc;
    public Kopfdrehung kopfdrehung;
    public Animator animator;
    public AudioSource audio;
    public float Wahrnehmungsdistanz, Reaktionsdistanz;

    Player playerS;
    float distance;

    public bool wahrgenommen, reaktion, dialog, angry;

    public Dialog Dialog;
    public int Startmp3Index;
    public AudioClip bauchklatscher, grummeln;
    public AudioClip[] angry1, Spoknervt, istAbgeschlossen, Ahaa, DialogVerabschiedung;
    public Transform Ratte;
    public Aktion aktion;

    GameObject anzeiger;

    int schweigeSchwelle;

    int wutFaktor = 1;

    void Start()
    {
        gc = GameController.Instance;
        playerS = gc.playerScript;
        // checkDistance is always started and stopped by name, because StopCoroutine with a string
        // only stops coroutines started by that string.
        StartCoroutine("checkDistance");
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);
    }

    public void startDialog()
    {
        // A dialog already running or an angry NPC cannot start a new one, and when angry the
        // player gets a hint instead.
        if (!dialog && !angry)
        {
            StopCoroutine("checkDistance");
            CancelInvoke("Ahaaa");
            dialog = true;
            Dialog.enabled = true;
            // Clearing the tag removes the interaction during the dialog, and EndplaySpoknervt
            // sets it back.
            tag = "Untagged";
            kopfdrehung.wegguckzeit = new Vector2(3, 6);
            kopfdrehung.kopfEnabled = true;
            gc.fps.lockCamera = true;
            gc.fps.lockMovement = true;
            playerS.gameOverlays.SetActive(false);
            playerS.enabled = false;
            StartCoroutine(Dialog.enzySpricht(Startmp3Index));
        }
        if (angry)
        {
            gc.hinweis1.Add("Du bekommst keine Reaktion", "Erschrocken", 2, 0);
        }
    }

    public void Angry()
    {
        // Counts as a hit of strength 1 from the player, so the anger timeout grows the same way.
        Angry(new Hit(1f, gc.player));
    }

    public void Angry(Hit hit)
    {
        print("Enzyclop Angry Shooter: " + hit.shooter);
        // Hits from anyone but the player are ignored.
        if (hit.shooter != gc.player)
        {
            return;
        }
        StopCoroutine("checkDistance");
        // A new hit cancels the pending calm-down, so the timer restarts from this hit.
        CancelInvoke("notAngry");
        if (!audio.isPlaying)
        {
            audio.PlayOneShot(angry1[Random.Range(0, angry1.Length)]);
        }
        animator.SetBool("angry", true);
        animator.speed = 3;
        angry = true;
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, true);
        // The angry animation ends after 2 s, but the angry flag stays set until notAngry runs.
        Invoke("EndAngry", 2);
        // The timeout is wutFaktor*120 s and wutFaktor triples per hit: 120, 360, 1080 s and so on,
        // at most 7200 s (two hours). After wutFaktor passes 7000 it is held at 7200.
        Invoke("notAngry", Mathf.Min(wutFaktor * 120, 7200));
        wutFaktor *= 3;
        if(wutFaktor > 7000)
        {
            wutFaktor = 7200;
            if (gc.CheckAdmin())
            {
                gc.hinweis1.Add("Enzyclop über 2 Std. sauer", "Erschrocken", 2, 0);
            }
        }
    }

    void notAngry()
    {
        StartCoroutine("checkDistance");
        animator.speed = 1;
        angry = false;
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);
    }

    void EndAngry()
    {
        animator.SetBool("angry", false);
    }

    public IEnumerator abgeschlossen()
    {
        // A short random pause of 0.6..1.2 s before reacting.
        yield return new WaitForSeconds(Random.Range(0.6f, 1.2f));
        if (!audio.isPlaying && !angry)
        {
            // Speaks if a roll of 0..9 beats schweigeSchwelle. schweigeSchwelle grows by 2 up to 6, so
            // the chance runs 9, 7, 5, then 3 in 10.
            if (Random.Range(0, 10) > schweigeSchwelle)
            {
                int r = Random.Range(0, istAbgeschlossen.Length);
                animator.SetBool("Sprechen", true);
                audio.volume = 0.9f;
                if(schweigeSchwelle < 6)
                {
                    schweigeSchwelle += 2;
                }
                
                audio.PlayOneShot(istAbgeschlossen[r]);
                Invoke("EndplaySpoknervt", istAbgeschlossen[r].length);
                kopfdrehung.kopfEnabled = true;
            }
        }
    }

    public void jaIstAbgeschlossen()
    {
        StartCoroutine(abgeschlossen());
    }

    public void playSpoknervt()
    {
        if (!audio.isPlaying && !angry && !dialog)
        {
            // Only rolls of 7, 8 or 9 speak, a 3 in 10 chance.
            if (Random.Range(0, 10) > 6)
            {
                int r = Random.Range(0, Spoknervt.Length);
                animator.SetBool("Sprechen", true);
                audio.volume = 0.7f;
                audio.PlayOneShot(Spoknervt[r]);
                Invoke("EndplaySpoknervt", Spoknervt[r].length);
                // The head turns to the rat while this line plays, and EndplaySpoknervt turns it
                // back to the main camera.
                kopfdrehung.lookatTarget = Ratte;
                kopfdrehung.kopfEnabled = true;
            }
        }
    }
    /// <summary>
    /// Shared end handler for every voice line. It resets talking, volume and head target and makes
    /// the NPC actionable again.
    /// </summary>
    void EndplaySpoknervt()
    {
        animator.SetBool("Sprechen", false);
        audio.volume = 1;
        kopfdrehung.lookatTarget = Camera.main.transform;
        tag = "actionable";
    }

    void Ahaaa()
    {
        if (!audio.isPlaying && !angry)
        {
            int r = Random.Range(0, Ahaa.Length);
            animator.SetBool("Sprechen", true);
            audio.volume = 0.8f;
            audio.PlayOneShot(Ahaa[r]);
            Invoke("EndplaySpoknervt", Ahaa[r].length);
            // It reschedules only after speaking. If the voice is busy or the NPC is angry, the
            // chain stops until checkDistance starts it again.
            Invoke("Ahaaa", Random.Range(20, 55));
        }
    }

    public void Verabschiedung()
    {
        // Stopping first cuts off any line still playing so the farewell is heard.
        audio.Stop();
        int r = Random.Range(0, DialogVerabschiedung.Length);
        animator.SetBool("Sprechen", true);
        audio.volume = 0.9f;
        audio.PlayOneShot(DialogVerabschiedung[r]);
        Invoke("EndplaySpoknervt", DialogVerabschiedung[r].length);
        // The dialog ends here, so the distance loop that startDialog stopped runs again.
        startCheckabstand();
    }

    public void startCheckabstand()
    {
        StopCoroutine("checkDistance");
        StartCoroutine("checkDistance");
    }

    IEnumerator checkDistance()
    {
        yield return new WaitForSeconds(1);
        float angle = Vector3.Angle(transform.forward, gc.player.transform.position - transform.position);

        distance = Vector3.Distance(transform.position, playerS.gameObject.transform.position);
        // Audio is muted only when the player is both outside the 30° cone and beyond
        // Reaktionsdistanz.
        if (angle > 30 && distance > Reaktionsdistanz)
        {
            audio.enabled = false;
        }
        else
        {
            audio.enabled = true;
        }
        if (distance < Wahrnehmungsdistanz && angle < 30)
        {
            animator.SetBool("RolleRunter", true);
            kopfdrehung.enabled = true;
            kopfdrehung.kopfEnabled = true;
        }
        // reaktion makes the belly flop and the Ahaa chain start once per approach, and playerAway
        // clears it for the next one.
        if (distance < Reaktionsdistanz && angle < 30 && !reaktion)
        {
            animator.SetBool("bauchklatscher", true);
            Invoke("Ahaaa", 2);
            reaktion = true;
        }
        // The coroutine restarts itself by name, which keeps stopping by name working.
        StartCoroutine("checkDistance");
    }

    public void playerAway()
    {
        CancelInvoke("Ahaaa");
        reaktion = false;
    }

    private void OnDestroy()
    {
        Destroy(anzeiger);
    }
}
