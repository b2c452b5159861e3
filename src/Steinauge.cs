using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The stone eye: while it sees, a player in front of it within sichtweite fires gesehen (once per
/// sighting). Once covered (blind), it sees nothing.
/// </summary>
public class Steinauge : MonoBehaviour
{
    public bool blind;
    public float sichtweite = 10f;
    public float sichtwinkel = 30f;
    public UnityEvent gesehen;
    private bool sieht;

    private void Update()
    {
        GameController gc = GameController.Instance;
        if (blind || gc == null || !gc.player)
        {
            sieht = false;
            return;
        }
        Vector3 zumSpieler = gc.player.transform.position - transform.position;
        bool imBlick = zumSpieler.magnitude < sichtweite && Vector3.Angle(transform.forward, zumSpieler) < sichtwinkel;
        if (imBlick && !sieht)
        {
            gesehen.Invoke();
        }
        sieht = imBlick;
    }
}
