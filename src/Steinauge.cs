using UnityEngine;

/// <summary>
/// The stone eye. Covered with the cloth (Steinauge1), it is blind and sees no more.
/// </summary>
public class Steinauge : MonoBehaviour
{
    public bool blind;
}
