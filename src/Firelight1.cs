/*
 * Makes a light flicker and shift slightly. Start records the base intensity and the local
 * position. Each Update sets the intensity to base plus Perlin noise minus 1, which is roughly
 * between base−1 and base. It also moves the light from its start point by noise, up to about
 * ±0.05 on x and z and ±0.1 on y.
 */
using UnityEngine;

public class Firelight1 : MonoBehaviour
{
    private float zeit = 0;

    private float lightIntensity;
    private Light light;
    private Vector3 localPos;
    int seed;

    // Start is called before the first frame update
    private void Start()
    {
        light = GetComponent<Light>();
        lightIntensity = light.intensity;
        // A light that starts at zero intensity takes LightSoftToggle's zielhelligkeit instead, so
        // it still flickers around a target brightness.
        if (lightIntensity == 0) lightIntensity = GetComponent<LightSoftToggle>().zielhelligkeit;
        // An integer from 0 to 9, so each light reads its own row of the noise.
        seed = Random.Range(0, 10);
        localPos = transform.localPosition;
    }

    // Update is called once per frame
    private void Update()
    {
        zeit += Time.deltaTime;
        light.intensity = lightIntensity + (Mathf.PerlinNoise(2, zeit + Random.Range(0f, 0.06f))) - 1;
        float x1 = (Mathf.PerlinNoise(seed, zeit) - 0.5f) * .1f;
        float y1 = (Mathf.PerlinNoise(zeit, seed) - 0.5f) * .2f;
        float z1 = (Mathf.PerlinNoise(seed, zeit + 5) - 0.5f) * .1f;

        transform.localPosition = localPos + new Vector3(x1, y1, z1);
    }
}
