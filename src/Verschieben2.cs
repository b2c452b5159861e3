/*
 * Slides the object between its starting position and an offset of localVersatz in its own axes,
 * with optional easing, sounds and an end event. Move chooses the other end point and starts
 * moveit, which lerps from the position at call time over lerpTime seconds. is_moving blocks
 * overlapping moves. moveLoaded cancels a move and snaps the object to an end point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Verschieben2 : MonoBehaviour
{

    public float lerpTime = 1f;
    public Vector3 localVersatz;
    public bool easyOut;
    public bool easyIn = true;

    bool is_moving;
    AudioSource audio;
    public AudioClip clip;
    public AudioClip[] Endsounds;

    Vector3 initPos;
    Vector3 ziel;
    Vector3 movePos;
    float currentLerpTime;

    public UnityEvent endAktion;

    private void Awake()
    {
        initPos = transform.position;
    }

    void Start()
    {

        audio = GetComponent<AudioSource>();
        if (!audio)
        {
            audio = gameObject.AddComponent<AudioSource>();
        }
        audio.spatialBlend = 1f;
        // ziel is fixed using the rotation at Start, so turning the object later does not move it.
        ziel = initPos + transform.TransformDirection(localVersatz);

    }

    public void Move(float verzögerung = 0)
    {
        if (!is_moving)
        {
            // Unity's == allows a tiny tolerance. Only an object resting on ziel heads back, and
            // one stopped anywhere else goes to ziel. initPos is then overwritten with the current
            // position as the lerp start.
            if (transform.position == ziel)
                movePos = initPos;
            else
                movePos = ziel;
            initPos = transform.position;
            StartCoroutine(moveit(verzögerung));
            is_moving = true;
        }
    }



    IEnumerator moveit(float verzögerung = 0f)
    {
        yield return new WaitForSeconds(verzögerung);

        if (clip) 
            audio.PlayOneShot(clip);
        // The loop ends within 0.01 units of the target, and the object is then snapped exactly
        // onto it.
        while (Vector3.Distance(transform.position, movePos) > .01f)
        {
            currentLerpTime += Time.deltaTime;
            // At t 0.5, ease-in alone gives 0.293, ease-out alone gives 0.707, both together give
            // 0.5 (smoothstep), and neither gives linear 0.5.
            float t = Mathf.Clamp01(currentLerpTime / lerpTime);
            if (easyIn && !easyOut)
                t = 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
            if (!easyIn  && easyOut)
                t = Mathf.Sin(t * Mathf.PI * 0.5f);
            if (easyIn && easyOut)
                t = t * t * (3f - 2f * t);
            transform.position = Vector3.Lerp(initPos, movePos, t);
            yield return null;
        }
        transform.position = movePos;

        if (clip) 
            audio.Stop();
        if (Endsounds.Length > 0)
            audio.PlayOneShot(Endsounds[Random.Range(0, Endsounds.Length)]);
        // The timer is reset so the next move starts at zero.
        currentLerpTime = 0f;
        is_moving = false;

        endAktion.Invoke();
    }

    public void moveLoaded()
    {
        StopAllCoroutines();
        currentLerpTime = 0f;
        is_moving = false;
        // initPos here is the start of the last move, or the Awake position if no move ran.
        if (gameObject.name == "EisentorMusik")
        {
            transform.position = initPos;
            print("EisentorMusik");
        }
        else
        {
            transform.position = ziel;
        }
    }

}
