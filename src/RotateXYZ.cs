using UnityEngine;

public class RotateXYZ : MonoBehaviour
{
    public float Xspeed;
    public float Yspeed;
    public float Zspeed;

    // Update is called once per frame
    void Update()
    {
        // Speeds are degrees per second per local axis, independent of frame rate.
        float t = Time.deltaTime;
        transform.Rotate(Xspeed * t, Yspeed * t, Zspeed * t);
    }
}
