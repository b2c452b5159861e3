/*
 * Each LateUpdate measures the distance to whatever lies below a ray bone and turns
 * kd[0].secondBone to bring that distance between minHeight and maxHeight. The check coroutine
 * steps i through kd, sets each entry's zustand from the offset distance and restarts itself after
 * timeIntervall. LateUpdate's ray starts at kd[i].rayBone, so both share i and groundDist.
 */
using UnityEngine;

public class KeepDistByRaycast : MonoBehaviour {
    public KDR[] kd;

    Quaternion oldRot;

    int i = 0;
    float x=0.0f;
    Vector3 rotSpeed;

    [Header("Nur für Kontrollzwecke")]
    public float groundDist;
    public float maxDrehwinkel=30;
    public float rayLength = 1;
    public float offset = 0.5f;
    public float timeIntervall = 0.2f;
    public bool visibleRay = true;
    private Color[] col = new Color[] { Color.red, Color.green };

    [System.Serializable]
    public struct KDR
    {
        public Transform firstBone, secondBone, rayBone;
        public float minHeight, maxHeight;
        public Vector3 speed;
        public string zustand;
        int Maxwinkel;

        /// <summary>
        /// Defaults: heights 0.1 to 0.3 and a turn speed of 50 degrees per second about z.
        /// </summary>
        public KDR(float minHeight1 = 0.1f, float maxHeight1 = 0.3f, float speed1 = 50)
        {
            firstBone = secondBone = rayBone = null;
            minHeight = minHeight1;
            maxHeight = maxHeight1;
            speed = new Vector3(0, 0, speed1);
            zustand = "";
            Maxwinkel = 45;
        }
    }
 
    // Use this for initialization
    void Start () {
    }
    private void LateUpdate()
    {

        if (visibleRay) // Linie wird gezeichnet wenn visibleRay==true
            Debug.DrawRay(kd[0].rayBone.position, -kd[0].rayBone.transform.up, col[i]);
        
        kd[0].zustand = "halten";

        RaycastHit hit;
        // With no hit, groundDist keeps its previous value and the bone keeps turning on it.
        if (Physics.Raycast(kd[i].rayBone.position, -kd[0].rayBone.transform.up, out hit))
        {
            groundDist =hit.distance;
        }
        // Example: speed (0,0,50) at 60 frames per second turns about 0.83 degrees per frame;
        // below minHeight the turn is positive, above maxHeight negative.
        rotSpeed = kd[0].speed * Time.deltaTime;
        
        if (groundDist < kd[0].minHeight)
        {
            kd[0].secondBone.transform.Rotate(rotSpeed);
        }
        if (groundDist > kd[0].maxHeight)
        {
            kd[0].secondBone.transform.Rotate(-rotSpeed);
        }
    }

    System.Collections.IEnumerator check()
    {
        i++;
        // i wraps to 0 after the last entry.
        if (i == kd.Length) i = 0;
        kd[i].zustand = "halten";

        RaycastHit hit;
        if (Physics.Raycast(kd[i].rayBone.position, -kd[0].rayBone.transform.up, out hit))
        {
            groundDist = hit.distance-offset;

            if(groundDist>kd[i].maxHeight)
            {
                kd[i].zustand = "senken"; //senken
            }
            if(groundDist <kd[i].minHeight)
            {
                kd[i].zustand = "anheben"; //anheben
            }
       }
        yield return new WaitForSeconds(timeIntervall);
        StartCoroutine(check());
    }
}
