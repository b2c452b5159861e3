/*
 * A sleeping guard that wakes for a conversation. StartKonversation untags its Aktion objects so
 * they cannot be triggered again, then plays the wake-up animation with head turning. After 5.5 s,
 * idle restores the "actionable" tag and returns to idle.
 */
using UnityEngine;

public class Schlangengrubenwaechter : MonoBehaviour
{
    GameController gc;
    GameObject anzeiger;

    public Animator anim;
    public Aktion [] aktion;
    public Kopfdrehung kopfdrehung;
    public AudioSource audio;
    public AudioClip reden1;
    void Start()
    {
        gc = GameController.Instance;
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);
    }

    public void StartKonversation()
    {
        foreach (var item in aktion)
        {
            item.gameObject.tag = "Untagged";
        }
        anim.SetBool("Idle", false);
        anim.SetBool("Aufwachen", true);
        audio.Stop();
        Invoke(nameof(idle), 5.5f);
        kopfdrehung.enabled = true;
        kopfdrehung.Enabled(true);
    }

    void idle()
    {
        foreach (var item in aktion)
        {
            item.gameObject.tag = "actionable";
        }
        anim.SetBool("Aufwachen", false);
        anim.SetBool("Idle", true);
        kopfdrehung.Enabled(false);
    }
    /// <summary>
    /// Sets the talking animation and clears it after exactly the clip's length through Reden1Ende.
    /// </summary>
    void Reden()
    {
        anim.SetBool("Sprechen", true);
        audio.PlayOneShot(reden1);
        Invoke(nameof(Reden1Ende), reden1.length);
    }

    void Reden1Ende()
    {
        anim.SetBool("Sprechen", false);
    }
    void playSchnarchSound()
    {
        audio.Play();
    }
    void OnDestroy()
    {
        Destroy(anzeiger);
    }
}
