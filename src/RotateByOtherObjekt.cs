/*
 * Swings an object between its start rotation and that rotation plus increment. Go plays the clip
 * at once and starts Go1. Go1 waits verzögerung seconds, eases toward targetRot each frame until
 * within 1°, then snaps, swaps start and target and fires rotationEnd. With increment (0,-90,0),
 * the first Go turns the object -90° about Y and the next turns it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RotateByOtherObjekt : MonoBehaviour
{
    public Vector3 increment = new Vector3(0, -90, 0);
    public float speed = 150;
    public AudioClip clip;
    public bool easyIn;
    public bool easyOut;
    public UnityEvent rotationEnd;

    private Quaternion initialRot;
    private Quaternion targetRot;

    private float currentLerpTime;



    // Start is called before the first frame update
    void Start()
    {
        initialRot = transform.rotation;
        targetRot = initialRot * Quaternion.Euler(increment);


    }

    public void Go(float verzögerung = 1)
    {
        StartCoroutine(Go1(verzögerung));

        if (clip)
        {
            AudioSource.PlayClipAtPoint(clip, transform.position);
        }
    }


    public IEnumerator Go1(float verzögerung = 0)
    {
        

        yield return new WaitForSeconds(verzögerung);


        while (Quaternion.Angle(transform.rotation, targetRot) > 1f)
        {
        
            currentLerpTime += Time.deltaTime;



            // t grows with elapsed time divided by speed and serves as the lerp fraction from the
            // current rotation; speed 150 gives small fractions and a slow approach.
            float t = currentLerpTime / speed;

            //the easing equations:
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


        }
        transform.rotation = targetRot;
        // After the swap, the next Go aims at the rotation this one started from.
        targetRot = initialRot;
        initialRot = transform.rotation;
        // The next swing must start again at t = 0.
        currentLerpTime = 0f;
        rotationEnd.Invoke();
    }
}
