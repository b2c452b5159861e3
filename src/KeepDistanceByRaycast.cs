/*
 * Groups bones, speed, angles, ground distance and a raycast result as one serializable settings
 * block.
 */
using System;
using UnityEngine;

[Serializable]
public class KeepDistancebyRayCast
{
    public Transform rootBone;
    public Transform rayBone;
    public float speed;
    public float initialAngle;
    public float Angle;
    public float groundDist;
    public RaycastHit hit1;


}
