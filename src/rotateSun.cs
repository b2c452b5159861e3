using UnityEngine;

public class rotateSun : MonoBehaviour {

    public float speed=1;
    // Update is called once per frame
    void Update () {
        // Turns speed degrees per second around local Y, whatever the frame rate.
        transform.Rotate(0, Time.deltaTime * speed, 0);
    }
}
