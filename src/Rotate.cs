using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed;
    public bool destroy;
    private float r1;

    // Use this for initialization
    void Start()
    {
        // r1 is redrawn every 0.5 s from [-2·speed, 3·speed); speed 10 gives -20 to 30.
        InvokeRepeating("newRandom", 0.5f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (!destroy)
        {
            transform.Rotate(0, 0, Time.deltaTime * speed);
        }
        else
        {
            // In destroy mode, X and Z wobble by Perlin noise (about 0 to 1° per frame) while Z
            // spins at r1 degrees per second.
            float r1x = Mathf.PerlinNoise(Time.deltaTime * r1 / 4, 0);
            float r1z = Mathf.PerlinNoise(0, Time.deltaTime * r1 / 6);
            transform.Rotate(r1x, r1z, Time.deltaTime * r1);
        }
    }

    void newRandom()
    {
        r1 = Random.Range(-speed * 2, speed * 3);
    }
}
