using UnityEngine;

/// <summary>
/// Swings the object's local rotation back and forth between ±Rotationswinkel around the rotation
/// it started from; one swing takes timeTakenDuringLerp seconds.
/// </summary>
public class Pendelrotation : MonoBehaviour
{
    public Vector3 Rotationswinkel = new Vector3(0, 0, 5);
    public float timeTakenDuringLerp = 1f;

    Quaternion initialRot;
    Quaternion anschlagA, anschlagB, start, ziel;
    float startTime;

    private void Awake()
    {
        initialRot = transform.localRotation;
    }

    // Callers set the values right after AddComponent, so the end stops are taken in Start.
    private void Start()
    {
        setParameter();
    }

    /// <summary>
    /// Takes new values while it runs: recomputes the end stops and swings from the current
    /// rotation to anschlagA.
    /// </summary>
    public void setParameter()
    {
        anschlagA = initialRot * Quaternion.Euler(Rotationswinkel);
        anschlagB = initialRot * Quaternion.Euler(-Rotationswinkel);
        start = transform.localRotation;
        ziel = anschlagA;
        startTime = Time.time;
    }

    private void Update()
    {
        float t = (Time.time - startTime) / timeTakenDuringLerp;
        transform.localRotation = Quaternion.Slerp(start, ziel, t);
        if (t >= 1)
        {
            start = ziel;
            ziel = ziel == anschlagA ? anschlagB : anschlagA;
            startTime = Time.time;
        }
    }
}
