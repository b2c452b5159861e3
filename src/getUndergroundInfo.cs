using UnityEngine;

/// <summary>
/// Turns the creature's body to the ground below it: a ray down from the body gives the ground
/// normal, and the body's up eases toward it while its heading stays.
/// </summary>
public class getUndergroundInfo : MonoBehaviour
{
    public float rayLength = 1.5f;
    public float drehgeschwindigkeit = 5f;

    private void Update()
    {
        if (Physics.Raycast(transform.position + transform.up * 0.5f, -transform.up, out RaycastHit hit, rayLength))
        {
            Quaternion ziel = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, ziel, Time.deltaTime * drehgeschwindigkeit);
        }
    }
}
