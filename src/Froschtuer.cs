/*
 * A MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;

public class Froschtuer : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
