/*
 * Deactivates its own GameObject as soon as any key or mouse button is held.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    void Update()
    {
        if (Input.anyKey)
        {
            gameObject.SetActive(false);
        }
    }
}
