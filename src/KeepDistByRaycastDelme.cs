/*
 * Bends the three bones of kd[0] according to how close the ground is below RayBone. Start records
 * the distance of a 1-unit ray as the reference. Each LateUpdate first writes the stored oldRot
 * pose back, then, while the ray hits, rotates the bones by rotSpeed scaled by the change in
 * distance. Without a hit it disables Sandläufer, eases the bones toward their OnEnable pose and
 * slowly turns the object. oldRot carries the pose from one frame to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeepDistByRaycastDelme : MonoBehaviour
{

    public float maxDrehwinkel = 30;
    [System.Serializable]
    public struct KDR
    {
        public Transform firstBone;
        public Transform secondBone;
        public Transform thirdBone;
    }
    public KDR[] kd;
    public float offset = 0.5f;
    public float timeIntervall = 0.2f;

    public bool visibleRay = true;
    public bool checkWinkel;
    bool runterfahren;

    int rbar;
    Color col = Color.green;

    public Vector3 rotSpeed;
    int i;

    Quaternion[] oldRot = new Quaternion[3];
    Quaternion[] iniRot = new Quaternion[3];

    [Header("Nur für Kontrollzwecke")]
    public float groundDist;
    public float initialGroundDist;
    float rotSpeedfloat;
    float gedrehterWinkel;
    public Transform RayBone;
    Sandläufer sandläufer;

    void OnEnable()
    {
        // oldRot ends up as the initial pose, so the first LateUpdate keeps the bones where they are.
        oldRot[0] = oldRot[1] = oldRot[2] = Quaternion.Euler(0, 0, 0);
        // Only kd[0] is read anywhere here, so an empty kd array throws.
        iniRot[0] = kd[0].firstBone.localRotation;
        iniRot[1] = kd[0].secondBone.localRotation;
        iniRot[2] = kd[0].thirdBone.localRotation;
        iniRot.CopyTo(oldRot, 0);

    }

    void Start()
    {
        RaycastHit hit;
        // If nothing lies within 1 unit at Start, initialGroundDist keeps its inspector value.
        if (Physics.Raycast(RayBone.position, -RayBone.transform.forward, out hit, 1f))
        {
            groundDist = initialGroundDist = hit.distance;
        }
        sandläufer = GetComponent<Sandläufer>();
        // The largest axis magnitude counts as degrees per unit of distance. For example, rotSpeed
        // (10, -40, 5) gives 40.
        rotSpeedfloat = Mathf.Max(Mathf.Abs(rotSpeed.x), Mathf.Abs(rotSpeed.y), Mathf.Abs(rotSpeed.z));
    }


    void LateUpdate()
    {

        // Writing the stored pose back first lets the rotation build up across frames even if
        // something else set these bones earlier in the frame.
        kd[0].firstBone.localRotation = oldRot[0];
        kd[0].secondBone.localRotation = oldRot[1];
        kd[0].thirdBone.localRotation = oldRot[2];

        RaycastHit hit;
        if (Physics.Raycast(RayBone.position, -RayBone.transform.forward, out hit, 1f))
        {
            sandläufer.enabled = true;
            col = Color.green;
            groundDist = hit.distance;
            // Positive when the ground is closer than at start. For example, 0.6 then 0.4 gives
            // dist 0.2; rotSpeed (50,0,0) then turns 10 degrees and adds 10 to gedrehterWinkel.
            float dist = initialGroundDist - groundDist;

            Vector3 Drehung = rotSpeed * dist;
            gedrehterWinkel += rotSpeedfloat * dist;
            // The bones turn only while the accumulated angle stays below maxDrehwinkel; otherwise
            // the step is taken back from gedrehterWinkel.
            if (gedrehterWinkel < maxDrehwinkel)
            {
                kd[0].firstBone.Rotate(Drehung);
                kd[0].secondBone.Rotate(Drehung);
                kd[0].thirdBone.Rotate(Drehung);

                oldRot[0] = kd[0].firstBone.localRotation;
                oldRot[1] = kd[0].secondBone.localRotation;
                oldRot[2] = kd[0].thirdBone.localRotation;
            }
            else
            {
                gedrehterWinkel -= rotSpeedfloat * dist;
            }
        }

        else
        {
            col = Color.red;
            // rbar flips between 0 and 1 on each frame without a ground hit.
            if (rbar == 0)
                rbar = 1;
            else
                rbar = 0;

            sandläufer.enabled = false;
            // Using Time.deltaTime as the Slerp fraction moves a share of the remaining angle each
            // frame, about 1.7% at 60 fps. The pose therefore approaches iniRot gradually with no
            // fixed end time.
            kd[0].firstBone.localRotation = Quaternion.Slerp(kd[0].firstBone.localRotation, iniRot[0], Time.deltaTime);
            kd[0].secondBone.localRotation = Quaternion.Slerp(kd[0].secondBone.localRotation, iniRot[1], Time.deltaTime);
            kd[0].thirdBone.localRotation = Quaternion.Slerp(kd[0].thirdBone.localRotation, iniRot[2], Time.deltaTime);
            oldRot[0] = kd[0].firstBone.localRotation;
            oldRot[1] = kd[0].secondBone.localRotation;
            oldRot[2] = kd[0].thirdBone.localRotation;

            // Turns the object 20 degrees per second about its own y axis until the ray hits
            // again.
            this.gameObject.transform.Rotate(0, Time.deltaTime * 20, 0);

        }
        if (visibleRay)
            Debug.DrawRay(RayBone.position, -RayBone.transform.forward, col);
    }


    /// <summary>
    /// Casts a ray along RayBone.up, waits timeIntervall, then starts a new copy of itself. Once
    /// started, it keeps repeating until this object's coroutines are stopped.
    /// </summary>
    IEnumerator check()
    {
        RaycastHit hit;
        Physics.Raycast(RayBone.position, RayBone.up, out hit);
        yield return new WaitForSeconds(timeIntervall);
        StartCoroutine(check());
    }
}
