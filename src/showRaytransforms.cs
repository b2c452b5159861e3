/*
 * Draws three debug rays: blue and red both along local forward, cyan along world forward, so they
 * only diverge once the object rotates.
 */
using UnityEngine;

public class showRaytransforms : MonoBehaviour
{
    // Update is called once per frame

    void Update()
    {
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward), Color.blue);

        Debug.DrawRay(transform.position, Vector3.forward, Color.cyan);

        Debug.DrawRay(transform.position, transform.forward, Color.red);

    }

}
