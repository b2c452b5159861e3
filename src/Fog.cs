/*
 * Thickens the scene fog as the player comes within Abstand of this object, adding up to
 * FogDensity on top of the density found at Start.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{

    public GameObject player;
    public float density;
    public float FogDensity;
    public float Abstand;
    public float initialFogDensity;

    void Start()
    {
        initialFogDensity = RenderSettings.fogDensity;
    }

    // Update is called once per frame
    void Update()
    {
        float Distance = Vector3.Distance(transform.position, player.transform.position);

        if (Distance < Abstand)
        {
            // The formula is FogDensity * (1 - Distance / Abstand). With Abstand 10, FogDensity
            // 0.1 and Distance 5, it adds 0.05. Outside the range the last value stays.
            density = (-Distance / (Abstand / FogDensity)) + FogDensity;
            RenderSettings.fogDensity = initialFogDensity + density;
        }

    }
}
