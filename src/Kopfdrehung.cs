/*
 * Turns a head bone toward a target, by default the main camera, while it is within
 * Wahrnehmungsabstand and less than maxDrehAngle off the parent's facing. getAbstand sets drehen
 * from the distance every 2 s. ToggleKopfenable alternates kopfEnabled between looking and looking
 * away, and while away any RandomSmoothRotation on the object takes over. LateUpdate runs after
 * animation and blends toward the target, or back toward the pose that animation or other
 * components set this frame. Enabled pauses or resumes both loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kopfdrehung : MonoBehaviour
{
    [Tooltip("Wo der Kopf hinsieht")]
    public Transform lookatTarget;
    [Tooltip("Maximale Drehung des Kopfes in jede Richtung")]
    public float maxDrehAngle = 80;
    /// <summary>
    /// Euler offset applied after the look rotation, to line up the bone's own axes with the look
    /// direction.
    /// </summary>
    public Vector3 KorrekturRotation;
    public float Wahrnehmungsabstand = 18;
    public float drehSpeed = 9f;
    public float WegdrehSpeed = 4f;
    public Vector2 guckzeit = new Vector2(2, 5);
    public Vector2 wegguckzeit = new Vector2(7, 11);
    [HideInInspector] public bool kopfEnabled = true;
    //privat
    private Quaternion lookat;
    private Quaternion initialLocalRot;
    private Quaternion oldRot;
    private Quaternion letzteRotation;
    private bool drehen;
    public float angle;
    private RandomSmoothRotation randomSmoothRotation;
    private Transform parentTransform;


    void OnEnable()
    {
        if (!lookatTarget)
        {
            // Without a target, the main camera is taken after 0.2 s, and only then does the
            // distance loop start.
            Invoke("getlookatTarget", 0.2f);
        }
        else
        {
            StartCoroutine(getAbstand());
        }
        randomSmoothRotation = GetComponent<RandomSmoothRotation>();
        StartCoroutine(ToggleKopfenable());
    }
    void OnDisable()
    {
        CancelInvoke();
        StopAllCoroutines();
    }
    private void Start()
    {
        initialLocalRot = transform.localRotation;
        // Requires a parent, because the head limit is measured against the parent's world
        // rotation.
        parentTransform = transform.parent.transform;
    }
    public void Enabled(bool Enabled)
    {
        if (Enabled)
        {
            StartCoroutine(getAbstand());
            StartCoroutine(ToggleKopfenable());
        }
        else
        {
            // drehen keeps its last value, and kopfEnabled false sends LateUpdate into the
            // turn-back branch.
            StopAllCoroutines();
            kopfEnabled = false;
        }
    }

    void LateUpdate()
    {
        if (drehen)
        {
            lookat = Quaternion.LookRotation(lookatTarget.position - transform.position, Vector3.up) * Quaternion.Euler(KorrekturRotation);
            // With maxDrehAngle 80, a target straight behind the body gives about 180 here, so the
            // head turns back instead.
            angle = Quaternion.Angle(parentTransform.rotation, lookat);
            if (angle < maxDrehAngle && kopfEnabled)
            {
                // Starts from letzteRotation, the rotation written last frame, so the turn builds up
                // over frames even if the transform was set in between.
                transform.rotation = Quaternion.Slerp(letzteRotation, lookat, Time.deltaTime * drehSpeed);
                letzteRotation = transform.rotation;
                oldRot = transform.localRotation;
            }
            else
            {
                // Blends from the pose written last frame toward the local rotation set this
                // frame, so the head eases back instead of snapping.
                transform.localRotation = Quaternion.Slerp(oldRot, transform.localRotation, Time.deltaTime * WegdrehSpeed);
                if (Quaternion.Angle(transform.localRotation, initialLocalRot) < 1)
                {
                    drehen = false;
                }
                oldRot = transform.localRotation;
                letzteRotation = transform.rotation;
            }
        }
    }

    private IEnumerator ToggleKopfenable()
    {
        // The flip happens after the wait. Starting from true with the default ranges, the head
        // looks for 2 to 5 s, then looks away for 7 to 11 s while RandomSmoothRotation runs.
        if (kopfEnabled)
        {
            if (randomSmoothRotation)
            {
                randomSmoothRotation.enabled = false;
            }
            yield return new WaitForSeconds(Random.Range(guckzeit.x, guckzeit.y));
        }
        else
        {
            if (randomSmoothRotation)
            {
                randomSmoothRotation.enabled = true;
            }
            yield return new WaitForSeconds(Random.Range(wegguckzeit.x, wegguckzeit.y));
        }
        kopfEnabled = !kopfEnabled;
        StartCoroutine(ToggleKopfenable());
    }

    /// <summary>
    /// Rechecks distance every 2 s and waits until a target exists. Resetting letzteRotation makes
    /// the next turn start from the current pose.
    /// </summary>
    private IEnumerator getAbstand()
    {
        while (!lookatTarget)
        {
            yield return null;
        }
        if (Vector3.Distance(transform.position, lookatTarget.position) < Wahrnehmungsabstand)
        {
            drehen = true;
        }
        else
        {
            drehen = false;
        }
        letzteRotation = transform.rotation;

        yield return new WaitForSeconds(2);
        StartCoroutine(getAbstand());
    }

    private void getlookatTarget()
    {
        lookatTarget = Camera.main.transform;
        StartCoroutine(getAbstand());
    }


}
