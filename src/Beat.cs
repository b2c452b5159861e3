/*
 * Holds damage from a physical collision: the amount, the optional shooter and the Collision
 * itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Beat
{
    public float schaden;
    public GameObject shooter;
    public Collision collision;

    public Beat(float Schaden, Collision col, GameObject Shooter = null)
    {
        schaden = Schaden;
        shooter = Shooter;
        collision = col;


        Vector3 normal = col.contacts[0].normal;
    }

}
