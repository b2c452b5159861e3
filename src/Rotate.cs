using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed;
    public bool destroy;
    private float zufallsSpeed;

    // Use this for initialization
    void Start()
    {
        // zufallsSpeed is redrawn every 0.5 s from [-2·speed, 3·speed); speed 10 gives -20 to 30.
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
            // In destroy mode, X and Y wobble by Perlin noise (about 0 to 1° per frame) while Z
            // spins at zufallsSpeed degrees per second.
            float wackelnX = Mathf.PerlinNoise(Time.deltaTime * zufallsSpeed / 4, 0);
            float wackelnY = Mathf.PerlinNoise(0, Time.deltaTime * zufallsSpeed / 6);
            transform.Rotate(wackelnX, wackelnY, Time.deltaTime * zufallsSpeed);
        }
    }

    void newRandom()
    {
        zufallsSpeed = Random.Range(-speed * 2, speed * 3);
    }
}
