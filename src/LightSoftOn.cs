using UnityEngine;

/// <summary>
/// A light fading softly on or off: each toggle() fades it to the other state, to zielhelligkeit
/// or to 0.
/// </summary>
public class LightSoftOn : LightSoftToggle
{
    public bool on;

    public void toggle()
    {
        on = !on;
        toggle(on);
    }
}
