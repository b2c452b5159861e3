using System.Collections.Generic;
using UnityEngine;

public class SphinxB : MonoBehaviour
{

    public List<int> listB = new List<int>();


    public float speed = 0.3f;
    public bool getIT;
    public bool clearIT;


    // Use this for initialization
    void Start()
    {
        // After 60 s and every 60 s after that, the direction reverses, so the object moves back
        // and forth in 60-second legs.
        InvokeRepeating("invertSpeed", 60, 60);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward*Time.deltaTime * speed);

    }

    void invertSpeed()
    {
        speed = -speed;
    }
}
