using UnityEngine;

/// <summary>
/// A light fading softly on or off: each toggle() fades it from its state `on` to the other one,
/// to zielhelligkeit or to 0.
/// </summary>
public class LightSoftOn : LightSoftToggle
{
    public bool on;

    public void toggle()
    {
        toggle(on);
        on = !on;
    }
}
