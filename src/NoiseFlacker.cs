using UnityEngine;

/// <summary>
/// Makes the light flicker by noise: the intensity runs between 0 and its start value.
/// </summary>
public class NoiseFlacker : MonoBehaviour
{
    public float geschwindigkeit = 8f;
    private Light light;
    private float lightIntensity;
    private float i;

    private void Start()
    {
        light = GetComponent<Light>();
        lightIntensity = light.intensity;
    }

    private void Update()
    {
        i += Time.deltaTime * geschwindigkeit;
        light.intensity = lightIntensity * Mathf.PerlinNoise(i, 0.5f);
    }
}
