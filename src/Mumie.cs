/*
 * Walks a NavMeshAgent in a loop through the positions of walkCycle's children and pauses 9 s at
 * each one for a look-around animation. checkDist polls every second and advances zielIndex, which
 * Update turns into the agent's destination. Sprechen interrupts this: it plays a random line and
 * lets the head track. checkendSpeak then polls until the clip ends before walking and the looping
 * sound resume.
 */
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mumie : MonoBehaviour {
    private GameController gc;
    public GameObject walkCycle;
    private Vector3[] target;
    public int zielIndex;
    NavMeshAgent agent;
    public AudioClip[] clips;
    public Kopfdrehung kopf;
    public Aktion aktion;
    private Animator anim;
    private AudioSource audio;
    private GameObject anzeiger;

    void OnEnable()
    {
        if (target == null)
        {
            // OnEnable runs before Start, so the array is sized here and filled with the child
            // positions in Start.
            target = new Vector3[walkCycle.transform.childCount];
        }
        StopAllCoroutines();
        StartCoroutine(checkDist());
    }

    private void Start()
    {
        gc = GameController.Instance;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        audio = GetComponent<AudioSource>();
        int index = 0;
        foreach (Transform point in walkCycle.transform)
        {
            target[index] = point.gameObject.transform.position;
            index++;
        }
        StartCoroutine(checkDist());
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);

    }
    void Update()
    {
        agent.destination = target[zielIndex];
    }
    private IEnumerator checkDist()
    {
        // Within 1.4 units the next point is chosen, wrapping to 0 after the last; with four
        // points the order is 0, 1, 2, 3, 0.
        if (Vector3.Distance(target[zielIndex], transform.position) < 1.4f)
        {
            zielIndex++;
            if (zielIndex >= target.Length)
            {
                zielIndex = 0;
            }
            audio.Stop();
            anim.SetBool("umsehen",true);
            anim.SetBool("speak",false); 
            agent.isStopped = true;
            // Sprechen cancels this pending call, so after a conversation walking resumes only
            // when the spoken clip has ended.
            Invoke("endUmschauen", 9f);
        }
        yield return new WaitForSeconds(1);
        StartCoroutine(checkDist());
    }//checkDist beendet

    public void Sprechen()
    {
        // Both tags stay cleared until checkendSpeak tags aktion as actionable again.
        tag = "Untagged";
        CancelInvoke("endUmschauen");
        audio.Stop();
        audio.volume=1f;
        aktion.tag = "Untagged";
        kopf.kopfEnabled = true;
        if (!anim.GetBool("speak"))
        {
            anim.SetBool("speak", true);
        }
        anim.SetBool("umsehen", false);
        agent.isStopped = true;
        // The int overload excludes the upper bound, so one of clips 0 to 2 plays.
        audio.PlayOneShot(clips[Random.Range(0,3)]);
        StartCoroutine(checkendSpeak());
    }//Sprechen beendet
    private IEnumerator checkendSpeak()
    {
        if(!audio.isPlaying)
        {
            // Sets both to false: the agent moves on and the head stops tracking.
            agent.isStopped = kopf.kopfEnabled = false;
            aktion.tag = "actionable";
            anim.SetBool("speak", false); 
            audio.volume=0.5f;
            audio.Play();
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(checkendSpeak());
        }
    }//checkendSpeak beendet
    private void endUmschauen()
    {
        anim.SetBool("umsehen",false);
        agent.isStopped = false;
        audio.Play();
    }

    private void OnDestroy()
    {
        Destroy(anzeiger);
    }
}
