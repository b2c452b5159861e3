using UnityEngine;

/// <summary>
/// The wall crusher the robot fires: once enabled it flies at its target and is destroyed when it
/// reaches it (or after lebensdauer seconds).
/// </summary>
public class WallCruisher : MonoBehaviour
{
    public Transform target;
    public float speed = 8f;
    public float lebensdauer = 10f;

    private void OnEnable()
    {
        Destroy(gameObject, lebensdauer);
    }

    private void Update()
    {
        if (!target) return;
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target.position) < 0.5f)
        {
            Destroy(gameObject);
        }
    }
}
