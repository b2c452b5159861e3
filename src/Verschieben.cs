/*
 * Moves an object back and forth between its start position and a target point depending on how
 * far away the player is. A coroutine checks the player's distance every half second and sets
 * move. Update then pushes the object along the unit direction, ramping velocity up from 0 toward
 * 1. On arrival it snaps to the target, flips versetzt and swaps start and target, so the next
 * trip runs the other way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Verschieben : MonoBehaviour
{
    public float speed = 1;
    public float Beschleunigen = 1;
    AudioSource audio;
    public Transform player;
    public bool move;
    public bool versetzt;
    public float distance;
    public float velocity;
    public float bewegungsdistanzNah;
    public float bewegungsdistanzFern;
    public Vector3 ziel;

    Vector3 initial;
    Vector3 versatz;
    float dist;

    WaitForSeconds wait = new WaitForSeconds(0.5f);

    public Vector3 testVector;
    void Start()
    {
        initial = transform.position;
        
        dist = Vector3.Distance(ziel, initial);
        versatz = Vector3.Normalize(ziel - initial);
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        

        audio = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        // The distance coroutine begins one second after enabling. StopAllCoroutines runs after
        // the Invoke is scheduled, so it only stops coroutines that were already running, not the
        // pending call.
        Invoke("starting", 1);
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        CancelInvoke();
    }

    void Update()
    {
        if (move)
        {
            transform.position += versatz * speed * Time.deltaTime * velocity;
            if (velocity < 1 && Beschleunigen != 0)
            {
                // With Beschleunigen = 2, velocity grows by half a unit per second and reaches 1
                // after about 2 seconds. With 0, velocity stays at its current value.
                velocity += Time.deltaTime / Beschleunigen;
            }

            if (audio != null && !audio.isPlaying)
            {
                audio.Play();
            }
            
            // Arrival is judged by the distance travelled from the start, with 0.01 of slack, so a
            // frame that overshoots still counts. The snap to ziel then removes the overshoot.
            if (Vector3.Distance(transform.position, initial) > dist - 0.01f)
            {
                
                move = false;
                versetzt = !versetzt;
                velocity = 0;
                transform.position = ziel;
                if (audio != null)
                {
                    audio.Stop();
                }

                // Swapping the endpoints reverses the next trip. dist stays valid because the
                // distance between the two points does not change.
                ziel = initial;
                initial = transform.position;
                versatz = Vector3.Normalize(ziel - initial);
            }
        }
    }

    IEnumerator checkDistance()
    {
        

        if(!move && player != null)
        {
            distance = Vector3.Distance(player.position, transform.position);
            // A near player triggers the outward trip while the object is still in place. A far
            // player triggers the return trip once it has moved.
            if (distance < bewegungsdistanzNah && !versetzt)
            {
                move = true;
            }
            if (distance > bewegungsdistanzFern && versetzt)
            {
                move = true;
            }
        }
        else if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        yield return wait;
        // Each pass starts a fresh copy of itself after the wait, so polling continues until
        // coroutines are stopped.
        StartCoroutine(checkDistance());
    }

    private void starting()
    {
        StartCoroutine(checkDistance());
    }
}
