/*
 * Sways an object around the local rotation it had at Awake. Every alle.x to alle.y seconds a new
 * target is drawn, with each Euler angle within plus or minus randomRange, and Update slerps
 * toward it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSmoothRotation : MonoBehaviour
{
    public Vector2 alle = new Vector2(1, 4);
    [Header("x + z Range")]
    public Vector3 randomRange;
    public float timeTakenDuringLerp = 5f;
    Quaternion initialRot;
    Quaternion randomRot;
    float randX, randY, randZ;
    private float startTime;


    private void Awake()
    {
        initialRot = transform.localRotation;
    }
    /// <summary>
    /// Each enable replaces the loop with a new one.
    /// </summary>
    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(setRandomRotValues());
    }

    void Update()    {
        float timeSinceStarted = Time.time - startTime;
        // The fraction grows from 0 at each new pick to 1 after timeTakenDuringLerp seconds. Since
        // each frame starts from the current rotation, the motion eases in before it settles on
        // the target.
        float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
        transform.localRotation = Quaternion.Slerp(transform.localRotation, randomRot, percentageComplete);
    }
    IEnumerator setRandomRotValues()
    {
        randX = Random.Range(-randomRange.x, randomRange.x);
        randY = Random.Range(-randomRange.y, randomRange.y);
        randZ = Random.Range(-randomRange.z, randomRange.z);
        randomRot = initialRot * Quaternion.Euler(randX, randY, randZ);
        startTime = Time.time;

        yield return new WaitForSeconds(Random.Range(alle.x, alle.y));
        StartCoroutine(setRandomRotValues());
    }



}
