/*
 * Opens and closes an object by sliding it between its start position and an offset given in its
 * own local axes. Setting aendern, either from the distance coroutine or from outside, picks the
 * other endpoint, records a start time and plays clip. Update then eases the position toward that
 * endpoint. Within 0.01 it snaps, updates zu, plays Endsound and fires endAktion. The distance
 * check only keeps running with moveOnDistance, because otherwise Start stops the coroutine that
 * OnEnable began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Verschieben1 : MonoBehaviour
{
    GameController gc;
    public float speed = 50;
    public float aufmachDistanz = 5;
    public float zumachDistanz = 8;
    AudioSource audio;
    Transform player;
    public bool move;
    public bool aendern;
    public bool moveOnDistance;
    public bool zu = true;
    public AudioClip clip;
    public AudioClip Endsound;
    public float distance;
    public Vector3 versatz;
    public Vector3 initPos;
    public Vector3 ziel;
    public Vector3 movePos;

    float startTime;

    public UnityEvent endAktion;

    WaitForSeconds wait = new WaitForSeconds(0.5f);

    private void OnEnable()
    {
        StartCoroutine(chkDistance());
    }

    private void OnDisable()
    {
        CancelInvoke();
        StopAllCoroutines();
    }

    void Start()
    {
        gc = GameController.Instance;

        if (moveOnDistance) { player = gc.player.transform; }
        else
        {
            StopAllCoroutines();
        }

        audio = GetComponent<AudioSource>();
        if (!audio)
        {
            audio = gameObject.AddComponent<AudioSource>();
        }
        audio.spatialBlend = 1;

        initPos = transform.position;
        // versatz is in local space, so the target follows the object's rotation at Start.
        ziel = initPos + transform.TransformDirection(versatz);

    }

    void Update()
    {
        if (aendern)
        {
            aendern = false;
            move = true;
            // If movePos already equals ziel the object goes back to initPos. In every other case,
            // including the first change, it goes to ziel.
            if (movePos == ziel)
            {
                movePos = initPos;
            }
            else
            {
                movePos = ziel;
            }
            startTime = Time.time;
            if (clip)
            {
                audio.PlayOneShot(clip);
            }
        }

        if (move)
        {
            // speed divides elapsed time, so with speed 50, t reaches 1 after 50 seconds. Each
            // frame slerps from the current position, so most of the gap closes much sooner.
            float t = (Time.time - startTime) / speed;
            transform.position = Vector3.Slerp(transform.position, movePos, t);
            if (Vector3.Distance(transform.position, movePos) < 0.01f)
            {
                transform.position = movePos;
                // zu is true only when the endpoint just reached is the start position.
                zu = transform.position == initPos;
                move = false;
                if (clip)
                {
                    audio.Stop();
                }
                if (Endsound)
                {
                    audio.PlayOneShot(Endsound);
                }
                endAktion.Invoke();
            }
        }
    }

    IEnumerator chkDistance()
    {
        if (!move && player)
        {
            distance = Vector3.Distance(player.position, transform.position);
            // The object opens within aufmachDistanz while closed and closes beyond zumachDistanz
            // while open. A gap between the two values keeps it from toggling back and forth at a
            // single boundary.
            if (distance < aufmachDistanz && zu == true)
            {
                aendern = true;
            }
            if (distance > zumachDistanz && zu == false)
            {
                aendern = true;
            }
        }

        yield return wait;
        StartCoroutine(chkDistance());
    }
}
