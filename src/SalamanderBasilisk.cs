/*
 * On BasiliskTot the creature swaps head tracking for quick random rotation, starts sinking down
 * and backward after 6 s and is destroyed at 7.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SalamanderBasilisk : MonoBehaviour
{
    public RandomSmoothRotation randomSmoothRotation;
    public Kopfdrehung kopfdrehung;

    public void BasiliskTot()
    {
        randomSmoothRotation.alle = new Vector2(0.1f, 0.3f);
        randomSmoothRotation.timeTakenDuringLerp = 0.3f;
        randomSmoothRotation.enabled = true;
        kopfdrehung.enabled = false;
        Invoke(nameof(Salamanderverschanzen), 6f);
        Destroy(gameObject, 7.5f);
    }
    void Salamanderverschanzen()
    {
        StartCoroutine(salamanderVerschanzen());
    }
    /// <summary>
    /// Moves once per frame by restarting itself after one frame; it ends only when the object is
    /// destroyed.
    /// </summary>
    IEnumerator salamanderVerschanzen()
    {
        yield return null;
        transform.Translate(Vector3.down * Time.deltaTime / 2);
        transform.Translate(Vector3.back * Time.deltaTime / 3);
        StartCoroutine(salamanderVerschanzen());
    }
}
