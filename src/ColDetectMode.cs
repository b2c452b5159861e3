using UnityEngine;


/// <summary>
/// Necessary for FPS-Scripts. 
/// Rotating triggersboxes (e.g. around pillar) stops clipping of
/// FP-Controller into trigger-collider when trigger moves fast.
/// Important: Trigger collider moves (through rotator), not Character-Collider.
/// </summary>

public class ColDetectMode : MonoBehaviour
{
    Rigidbody rb;

    void Start()
    {
        // An existing Rigidbody is reused, otherwise one is added.
        if (!GetComponent<Rigidbody>())
        {
            rb = gameObject.AddComponent<Rigidbody>();
        }
        else
            rb = GetComponent<Rigidbody>();
        // The body is kinematic, so the rotator moves it, not physics.
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        rb.isKinematic = true;
    }



    void Update()
    {
        // Space cycles the mode: Continuous, ContinuousDynamic, ContinuousSpeculative, Discrete,
        // then Continuous again.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SwitchCollisionDetectionMode();
        }
    }

    void SwitchCollisionDetectionMode()
    {
        //Changing collision detection modes
        switch (rb.collisionDetectionMode)
        {
            case CollisionDetectionMode.Continuous:
                rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                break;
            case CollisionDetectionMode.ContinuousDynamic:
                rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
                break;
            case CollisionDetectionMode.ContinuousSpeculative:
                rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
                break;
            case CollisionDetectionMode.Discrete:
                rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
                break;
        }
    }
}
