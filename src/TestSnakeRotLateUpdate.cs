/*
 * Turns this object toward a target, the main camera unless one is assigned, but only while that
 * target is within 18 units. A coroutine rechecks the distance every two seconds and sets drehen.
 * LateUpdate then either slerps the world rotation toward the look rotation or, once the angle
 * from the parent's rotation reaches the limit, eases the local rotation back to its starting
 * value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TestSnakeRotLateUpdate : MonoBehaviour {

    public Transform lookatTarget;
    public Vector3 KorrekturRotation;
    public Vector3 k1;
    Quaternion lookat;
    Quaternion initialRot;
    Quaternion initialLocalRot;
    Quaternion initialRotparent;
    Quaternion oldRot;
    Quaternion trrot;
    /// <summary>
    /// While turning back the limit drops to 50, and it returns to 80 once the object faces the
    /// target again. An angle between 50 and 80 therefore keeps whichever branch ran last instead
    /// of flipping every frame.
    /// </summary>
    public float maxDrehAngle = 80f;

bool drehen;
bool zurueckdrehen;
    public float angle;
	// Use this for initialization
	void Start () {

    initialRot = transform.rotation;
    initialLocalRot = transform.localRotation;
        initialRotparent = transform.parent.transform.rotation;

     if(lookatTarget == null)
        {
            lookatTarget = Camera.main.gameObject.transform;
        }
        
        StartCoroutine(getAbstand());
	}

    void LateUpdate()
    {
       if(drehen)
        {
            lookat = Quaternion.LookRotation(lookatTarget.transform.position - transform.position, Vector3.up) * Quaternion.Euler(KorrekturRotation);
            angle = Quaternion.Angle(transform.parent.transform.rotation, lookat);
            if (angle < maxDrehAngle)
            {
                transform.rotation = Quaternion.Slerp(trrot, lookat, Time.deltaTime*9);
                trrot = transform.rotation;
                oldRot = transform.localRotation;
                maxDrehAngle = 80;
            }
            else
            {
                transform.localRotation = Quaternion.Slerp(oldRot, initialLocalRot, Time.deltaTime * 4);
                oldRot = transform.localRotation;
                trrot = transform.rotation;
                maxDrehAngle = 50;
            }


        }

    }
    private IEnumerator getAbstand()
    {
       if (Vector3.Distance(transform.position, lookatTarget.transform.position) < 18)
        {

            drehen = true;
        }
        else
        {
            drehen = false;
        }
        // Resetting trrot to the current rotation makes the next slerp start from where the object
        // actually is.
        trrot = transform.rotation;
       yield return new WaitForSeconds(2f);
        StartCoroutine(getAbstand());
    }
}
