/*
 * Holds a chain of three bones at a fixed height above ground. Start records the bones' rotations
 * and the first measured ground distance, and from these derives turning limits and a 5 percent
 * height band. In each Update the chain either swings between its upper and lower limits when
 * checkWinkel is set, or is eased toward the upper limits when too close to the ground and toward
 * the lower limits when too far. When the ray finds no ground, the ray bone is instead flipped
 * between two stored rotations.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Anpassung der Position, abhängig von der Höhe eines Objekts zum Boden
/// KeepDistByRaycast für GeneralAnimation angepasst,hier aber nur 3 bones verwendet, vereinfachte Bewegung
/// erst die beiden ersten Bones A-Bone anpassen, dann die letzt, bei nicht ausreichender Anpassung 
/// mittels Rechtsdrehung von First Bone
/// </summary>
public class KeepDistByRaycast1 : MonoBehaviour
{
    public KDR[] kd;
    /// <summary>
    /// World rotations of the three bones taken in Start; the limits below are built from them.
    /// </summary>
    Quaternion[] BoneiniRot = new Quaternion[3];
    Quaternion[] obererAnschlag = new Quaternion[3];
    Quaternion[] untererAnschlag = new Quaternion[3];
    Quaternion[] RayBonealtRot = new Quaternion[2];
    
    float[] iniWinkeltoRoot = new float[3];

    /// <summary>
    /// rbar indexes RayBonealtRot and flips between 0 and 1 on each frame the ray misses.
    /// </summary>
    int rbar = 0;

    Color col = Color.green;
    Quaternion oldRot;
    public bool checkWinkel;
    /// <summary>
    /// In checkWinkel mode, true while the chain is heading for the lower limits.
    /// </summary>
    bool runterfahren=false;
    public Vector3 rotSpeed;
    
    int i = 0;
    [Header("Nur für Kontrollzwecke")]
    public float groundDist=0.0f;
    public float maxDrehwinkel = 30;
    public float minHeight, maxHeight;
    public float offset = 0.5f;
    public float timeIntervall = 0.2f;
    public bool visibleRay = true;
    public Transform RayBone;
    [System.Serializable]
    public struct KDR
    {
        public Transform firstBone, secondBone,thirdBone;
        public string zustand;

        public KDR(float minHeight1 = 0.1f, float maxHeight1 = 0.3f)
        {
            firstBone = secondBone = thirdBone = null;
      
            zustand = "";
        }
    }

    // Use this for initialization
    void Start()
    {
        // Rotationswinkel der Bones merken
        BoneiniRot[0] = kd[0].firstBone.rotation;
        BoneiniRot[1] = kd[0].secondBone.rotation;
        BoneiniRot[2] = kd[0].thirdBone.rotation;
         // Winkel vom ersten zum Elternbone, nur bei firstBone benötigt, um Animation nachzuvollziehen
        iniWinkeltoRoot[0] = Quaternion.Angle(BoneiniRot[0], kd[0].firstBone.transform.parent.rotation);
        // obere Anschläge für Drehung
        Quaternion rotate = Quaternion.Euler(0,maxDrehwinkel,0);
        Quaternion rotate1 = Quaternion.Euler(0, 2*maxDrehwinkel, 0);
        Quaternion rotate2 = Quaternion.Euler(0, 3*maxDrehwinkel, 0);

        Quaternion rotate3 = Quaternion.Euler(0, -maxDrehwinkel, 0);
        Quaternion rotate4 = Quaternion.Euler(0, -2* maxDrehwinkel, 0);
        Quaternion rotate5 = Quaternion.Euler(0, -3* maxDrehwinkel, 0);
        // zum Boden rotieren für firstbone
        obererAnschlag[0] = BoneiniRot[0] * rotate;
        // vom Boden wegrotieren
        untererAnschlag[0] = BoneiniRot[0] * rotate3;

        obererAnschlag[1] = BoneiniRot[1] * rotate1;
        untererAnschlag[1] = BoneiniRot[1] * rotate4;

        obererAnschlag[2] = BoneiniRot[2] * rotate2;
        untererAnschlag[2] = BoneiniRot[2] * rotate5;
        // alte Rotation des Rayaims initialisiert
        RayBonealtRot[0] = RayBone.rotation;
        // The alternate ray bone rotation adds a 45 degree tilt about its own x axis.
        RayBonealtRot[1] = RayBone.rotation*Quaternion.Euler(45,0,0);
        RaycastHit hit;
        // The ray reaches at most 1 unit; on a miss groundDist keeps its current value.
        if (Physics.Raycast(RayBone.position, -RayBone.up, out hit,1))
        {
            groundDist = hit.distance;
        }
        // Example: a first distance of 0.4 gives minHeight 0.38 and maxHeight 0.42.
        minHeight = groundDist - groundDist/20;
        maxHeight = groundDist + groundDist/20;
    }
    private void Update()
    {
        
        if (checkWinkel)   // wenn nah am Ziel soll checkwinkel itendenziell true sein
        {

            if (!runterfahren)
            {
                // Slerp with t equal to deltaTime times the largest rotSpeed component covers that
                // fraction of the remaining angle. rotSpeed (0,0,5) at 0.02 seconds moves 10
                // percent per frame, approaching the limit without reaching it, which is why a 3
                // degree margin ends each swing.
                kd[0].firstBone.rotation = Quaternion.Slerp(kd[0].firstBone.rotation, obererAnschlag[0], Time.deltaTime * Mathf.Max(rotSpeed.x,rotSpeed.y,rotSpeed.z));
                kd[0].secondBone.rotation = Quaternion.Slerp(kd[0].secondBone.rotation, obererAnschlag[1], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                kd[0].thirdBone.rotation = Quaternion.Slerp(kd[0].thirdBone.rotation, obererAnschlag[2], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                // The third bone, with the widest limits, decides when the swing reverses.
                if (Quaternion.Angle(kd[0].thirdBone.rotation, obererAnschlag[2]) < 3.0f)
                {
                    runterfahren = true;
                }
            }
            else
            {
                kd[0].firstBone.rotation = Quaternion.Slerp(kd[0].firstBone.rotation, untererAnschlag[0], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                kd[0].secondBone.rotation = Quaternion.Slerp(kd[0].secondBone.rotation, untererAnschlag[1], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                kd[0].thirdBone.rotation = Quaternion.Slerp(kd[0].thirdBone.rotation, untererAnschlag[2], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));

                if (Quaternion.Angle(kd[0].thirdBone.rotation, untererAnschlag[2]) < 3.0f)
                {
                    runterfahren = false;
                }
            }
        }
        else
        {
            RaycastHit hit;
            // The ray starts at RayBone but points along the root's down axis and reaches at most
            // 1 unit.
            if (Physics.Raycast(RayBone.position, -transform.root.transform.up, out hit,1))
            {
                col = Color.green;
                groundDist =hit.distance;
                // Too close to the ground eases the bones toward the upper limits and too far
                // toward the lower ones; inside the band they stay put.
                if (groundDist < minHeight)
                {
                    kd[0].firstBone.rotation = Quaternion.Slerp(kd[0].firstBone.rotation, obererAnschlag[0], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                    kd[0].secondBone.rotation = Quaternion.Slerp(kd[0].secondBone.rotation, obererAnschlag[1], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                    kd[0].thirdBone.rotation = Quaternion.Slerp(kd[0].thirdBone.rotation, obererAnschlag[2], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                }
                if (groundDist > maxHeight)
                {
                    kd[0].firstBone.rotation = Quaternion.Slerp(kd[0].firstBone.rotation, untererAnschlag[0], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                    kd[0].secondBone.rotation = Quaternion.Slerp(kd[0].secondBone.rotation, untererAnschlag[1], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                    kd[0].thirdBone.rotation = Quaternion.Slerp(kd[0].thirdBone.rotation, untererAnschlag[2], Time.deltaTime * Mathf.Max(rotSpeed.x, rotSpeed.y, rotSpeed.z));
                }
            }
            else
            {
                // A miss turns the debug ray red.
                col = Color.red;
                if (rbar==0)
                {
                    rbar = 1;
                }
                else
                {
                    rbar = 0;
                }
                RayBone.rotation = RayBonealtRot[rbar];
                    
            }
        }

        if (visibleRay) // Linie wird gezeichnet wenn visibleRay==true
            Debug.DrawRay(RayBone.position, -transform.root.transform.up, col);
    }
   
    /// <summary>
    /// check sets zustand from the groundDist that Update stored; its ray along RayBone's up only
    /// decides whether that happens, and it restarts itself every timeIntervall seconds.
    /// </summary>
    IEnumerator check()
    {
        kd[0].zustand = "halten";

        RaycastHit hit;
        if (Physics.Raycast(RayBone.position, RayBone.transform.up, out hit))
        {
            if (groundDist > maxHeight)
            {
                kd[0].zustand = "senken"; //senken
            }
            if (groundDist < minHeight)
            {
                kd[0].zustand = "anheben"; //anheben
            }
        }
        yield return new WaitForSeconds(timeIntervall);
        StartCoroutine(check());
    }
}
