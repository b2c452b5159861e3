/*
 * Move() records the item's current position and rotation and starts a timed blend. Each Update
 * then lerps the position and slerps the rotation toward destination's current pose until elapsed
 * time reaches timeTakenDuringLerp.
 */
using UnityEngine;

/// <summary>
/// Move() moves the item to its destination's position and rotation over timeTakenDuringLerp
/// seconds.
/// </summary>
public class MoveItemToDestination : MonoBehaviour
{
    public Transform destination;
    public float timeTakenDuringLerp = 2f;
    private Vector3 startPos;
    private Quaternion startRot;
    private float startTime;
    private bool moving;

    public void Move()
    {
        startPos = transform.position;
        startRot = transform.rotation;
        startTime = Time.time;
        moving = true;
    }

    private void Update()
    {
        if (!moving) return;
        // t is the elapsed fraction: with 2 s, it is 0.25 after 0.5 s. Lerp clamps values past 1,
        // so the last frame lands exactly on destination.
        float t = (Time.time - startTime) / timeTakenDuringLerp;
        transform.position = Vector3.Lerp(startPos, destination.position, t);
        transform.rotation = Quaternion.Slerp(startRot, destination.rotation, t);
        if (t >= 1) moving = false;
    }
}
