using UnityEngine;

/// <summary>
/// Fades its Light softly from the state it is told it is in: toggle(true) (on) fades to 0,
/// toggle(false) (off) fades to zielhelligkeit. A Firelight1 flicker on the light, which is
/// switched off for putting it out, runs again once the light is fully up.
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
        ziel = on ? 0f : zielhelligkeit;
        startTime = Time.time;
        fading = true;
    }

    private void Update()
    {
        if (!fading) return;
        float t = (Time.time - startTime) / dauer;
        light.intensity = Mathf.Lerp(start, ziel, t);
        if (t >= 1)
        {
            fading = false;
            Firelight1 flackern = GetComponent<Firelight1>();
            if (flackern && ziel > 0) flackern.enabled = true;
        }
    }
}
