/*
 * Switches a wall light's flames on or off, so its particle systems, Firelight1, the light through
 * LightSoftToggle and aktion's hint text all follow the on flag. OnEnable applies the current
 * state immediately, toggle flips it, and turnOffOn sets a requested state.
 */
using UnityEngine;

public class Wandleuchter : MonoBehaviour
{
    public Aktion aktion;
    public ParticleSystem[] ps;
    public bool on = true;
    public LightSoftToggle lst;
    Light light;

    void OnEnable()
    {
        light = lst.gameObject.GetComponent<Light>();
        // A zielhelligkeit of 0 counts as unset and is replaced by the light's current intensity,
        // which then serves as the lit brightness.
        if (lst.zielhelligkeit == 0)
            lst.zielhelligkeit = light.intensity;
        if (!on)
        {
            light.intensity = 0f;
            foreach (ParticleSystem p in ps)
            {
                p.Stop();
            }
            lst.gameObject.GetComponent<Firelight1>().enabled = false;
            aktion.hinweistext = "Entfachen";
        }
        else
        {
            light.intensity = lst.zielhelligkeit;
            foreach (ParticleSystem p in ps)
            {
                p.Play();
            }
            lst.gameObject.GetComponent<Firelight1>().enabled = true;
            aktion.hinweistext = "Löschen";
        }
    }

    public void toggle()
    {
        // The tag is cleared on every toggle.
        tag = "Untagged";
        if (on) // schalten aus
        {
            foreach (ParticleSystem p in ps)
            {
                p.Stop();
            }
            lst.gameObject.GetComponent<Firelight1>().enabled = false;
            aktion.hinweistext = "Entfachen";
        }
        else
        {
            foreach (ParticleSystem p in ps)
            {
                p.Play();
            }
            aktion.hinweistext = "Löschen";
        }
        // lst.toggle receives the state from before the flip.
        lst.toggle(on);
        on = !on;
    }

    public void turnOffOn(bool an)
    {
        if (an != on)
        {
            // Since an differs from on here, this leaves on unchanged, and toggle then brings it
            // to an.
            on = !an;
            toggle();
        }
    }
}
