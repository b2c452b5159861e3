using UnityEngine;

/// <summary>
/// Fades its Light softly to zielhelligkeit (on) or to 0 (off).
/// </summary>
public class LightSoftToggle : MonoBehaviour
{
    public float zielhelligkeit;
    public float dauer = 1f;
    private Light light;
    private float start, ziel, startTime;
    private bool fading;

    private void Awake()
    {
        light = GetComponent<Light>();
    }

    public void toggle(bool on)
    {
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
