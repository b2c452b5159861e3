/*
 * Spins toRotate around its local Z axis by speed degrees per second.
 */
using UnityEngine;

public class Rotate1 : MonoBehaviour
{
    public GameObject toRotate;
    public float speed;
    public bool destroy;
    private float r1;


    void LateUpdate()
    {
        toRotate.transform.Rotate(0, 0, Time.deltaTime * speed);
    }

}
