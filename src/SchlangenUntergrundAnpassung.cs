/*
 * Keeps the pivot Offset above the ground by casting a 3-unit ray straight down from one unit
 * above and easing toward that height.
 */
using UnityEngine;

public class SchlangenUntergrundAnpassung : MonoBehaviour
{

    public float speed = 4f;
    public float Offset = 0.05f;

    Vector3 oldpos;

    private void Start()
    {
        oldpos = transform.position;
    }

    void LateUpdate()
    {
        Vector3 start = transform.position + Vector3.up;
        Debug.DrawRay(start, Vector3.down, Color.yellow);
        if (Physics.Raycast(start, Vector3.down, out RaycastHit hit, 3f))//Vektor.down ist (0,-1,0)
        {
            // hit.distance − 1 is the pivot's height above ground; 1.3 with Offset 0.05 moves it
            // toward 0.25 lower.
            transform.position = Vector3.Slerp(transform.position, transform.position - new Vector3(0, hit.distance - 1 - Offset, 0), Time.deltaTime * speed);
            oldpos = transform.position;
        }
    }
}
