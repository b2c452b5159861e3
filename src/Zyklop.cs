/*
 * Stores the starting rotation. In each LateUpdate it measures the signed angle around world up
 * between the forward axis and the direction to target. With playerTarget set, target is the first
 * child of the object tagged Player.
 */
using UnityEngine;

public class Zyklop : MonoBehaviour
{

    public Transform target;

    public bool playerTarget;

    public Quaternion rootRot;

    public float maxViewAngle;
    // Use this for initialization
    void Start()
    {
        if (playerTarget)
            target = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).transform;

        rootRot = transform.rotation;
    }


    void LateUpdate()
    {
        var dir = target.position - transform.position;
        var angle = Vector3.SignedAngle(dir, transform.forward, Vector3.up);

        if (maxViewAngle < Mathf.Abs(angle))
        {
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
        }

    }
}
