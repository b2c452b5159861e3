/*
 * Turns a ring one step of increment with each rotate call and checks a puzzle of several rings.
 * rotate fires beginDrehung, plays the audio and starts Rot. Rot eases toward targetRot frame by
 * frame, and on arrival it sets the next target one step further and fires gedreht. Check compares
 * each checked object's euler angles with its expected value and fires falsch at the first
 * mismatch, otherwise gelösst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RingTrigger : MonoBehaviour
{

    public Vector3 increment = new Vector3(0, 0, 90);
    public float speed = 1f;
    public UnityEvent beginDrehung;
    public UnityEvent gedreht;
    public UnityEvent falsch;
    public UnityEvent gelösst;
    public bool easyIn;
    public bool easyOut;

    public Transform[] checkObjects;
    public Vector3[] rightAngles;
    private Quaternion initialRot;
    private Quaternion targetRot;
    private AudioSource audio;
    private float currentLerpTime;

    void Start()
    {
        initialRot = transform.rotation;
        targetRot = initialRot * Quaternion.Euler(increment);
        audio = GetComponent<AudioSource>();
    }

    public void rotate()
    {
        beginDrehung.Invoke();
        StartCoroutine(Rot());
        if (audio)
        {
            audio.Play();
        }
    }

    IEnumerator Rot()
    { //rotate
        currentLerpTime += Time.deltaTime;



        // t is elapsed time divided by speed and serves as the lerp fraction from the current
        // rotation; with both easings, t = 0.25 becomes 0.156.
        float t = currentLerpTime / speed;

        if (easyIn && !easyOut)
        {
            t = 1.0f - Mathf.Cos(t * Mathf.PI * 0.5f);
        }
        if (!easyIn && easyOut)
        {
            t = Mathf.Sin(t * Mathf.PI * 0.5f);
        }
        if (easyIn && easyOut)
        {
            t = t * t * (3f - 2f * t);
        }

        transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, t);

        yield return null;

        // Within 1° the ring snaps to the exact target so the steps don't drift; otherwise Rot
        // starts again for the next frame.
        if (Quaternion.Angle(transform.rotation, targetRot) <1f)
        {
            transform.rotation = targetRot;
            initialRot = transform.rotation;
            targetRot = initialRot * Quaternion.Euler(increment);
            currentLerpTime = 0f;
            if (audio)
            {
                audio.Stop();
            }
            gedreht.Invoke();


        }
        else
        {
            StartCoroutine(Rot());
        }


    }


    public void Check()
    {
        int i = -1;
        foreach (Transform obj in checkObjects) {
            i += 1;
            
            Vector3 rot = obj.rotation.eulerAngles;
            print(name + " i: " + i.ToString() + " Soll: " + rightAngles[i] + " | Ist: " +  rot);
            // eulerAngles lie between 0 and 360, so rightAngles must use that range and hold one
            // entry for each checkObjects item; the allowed gap is 0.5 in vector distance.
            if (Vector3.Distance(rot, rightAngles[i]) > 0.5f) {
                falsch.Invoke();
                return;
            }
        }
        gelösst.Invoke();
    }
}
