using UnityEngine;

public class GeschossSpawner : MonoBehaviour
{
    public GameObject geschoss;

    // Start is called before the first frame update
    private void Start()
    {
        // Spawns one projectile every 4 seconds, the first after 4 seconds, at a fixed world
        // position.
        InvokeRepeating("Spawn", 4, 4);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void Spawn()
    {
        Instantiate(geschoss, new Vector3(120f, 10f, 60f), Quaternion.identity);
    }
}
