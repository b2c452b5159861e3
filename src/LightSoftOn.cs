using UnityEngine;

/// <summary>
/// A light fading softly on or off: each toggle() fades it to the other state, from the current
/// intensity to zielhelligkeit or to 0.
/// </summary>
public class LightSoftOn : MonoBehaviour
{
    public float zielhelligkeit = 1f;
    public float dauer = 2f;
    public bool on;
    private Light light;
    private float start, ziel, startTime;
    private bool fading;

    private void Awake()
    {
        light = GetComponent<Light>();
    }

    public void toggle()
    {
        on = !on;
        start = light.intensity;
        ziel = on ? zielhelligkeit : 0f;
        startTime = Time.time;
        fading = true;
    }

    private void Update()
    {
        if (!fading) return;
        float t = (Time.time - startTime) / dauer;
        light.intensity = Mathf.Lerp(start, ziel, t);
        if (t >= 1) fading = false;
    }
}
