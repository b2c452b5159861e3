/*
 * Carries one damage event: amount, optional shooter, and the raycast hit and ray behind it.
 */
using System;
using UnityEngine;

[Serializable]
public class Hit
{
    public float schaden;
    public GameObject shooter;
    public Vector3 hitPoint;
    public Vector3 hitNormal;
    public Vector3 hitDirection;
    public RaycastHit rayHit;
    public Ray ray;

    /// <summary>
    /// Omitted hit and ray default to zeroed structs, which Bottle treats as no push direction.
    /// </summary>
    public Hit(float Schaden, GameObject Shooter = null, RaycastHit Rayhit = default(RaycastHit), Ray RAY = default(Ray))
    {
        schaden = Schaden;
        shooter = Shooter;
        rayHit = Rayhit;
        ray = RAY;
    }

}
