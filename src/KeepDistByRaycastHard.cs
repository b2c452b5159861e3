/*
 * Each frame casts a ray from 3 units above this object along (0, bla, 0). On a hit it tilts
 * rootBone about its x and z axes at speed degrees per second to keep the distance between 3.5 and
 * 4.2.
 */
using UnityEngine;

public class KeepDistByRaycastHard : MonoBehaviour {
    public Transform rootBone;
    public int speed;
    public int maxHeightRot;
    public int maxLowRot;
    public float bla;


    // Update is called once per frame
    void Update () {
        // forward und right zeigen in Bewegungsrichtung,daher nimmr up, down vom Rigidbody
      Vector3 richtung =new Vector3(0,bla,0);

        

        Debug.DrawRay(transform.position- new Vector3(0,-3f,0), richtung,Color.yellow);
        RaycastHit hit;

        if (Physics.Raycast(transform.position-new Vector3(0, -3, 0), richtung, out hit))
        {
            float groundDist = hit.distance;
            Debug.Log("Hard 2" + hit.collider.name + ", " + hit.collider.tag + " GroundDistanze: " + groundDist.ToString()+" Normal: "+hit.normal.ToString());

            // eulerAngles.z lies between 0 and 360, so maxLowRot and maxHeightRot bound the tilt
            // in that range.
            if (groundDist > 4.2f && rootBone.eulerAngles.z < maxLowRot)
            {
                rootBone.Rotate(-Time.deltaTime * speed, 0, -Time.deltaTime * speed);
            }
            if (groundDist < 3.5f && rootBone.eulerAngles.z > maxHeightRot)
            {
                rootBone.Rotate(Time.deltaTime * speed, 0, Time.deltaTime * speed);
            }
        }
    }
}
