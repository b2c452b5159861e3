/*
 * Every aktualisierungsIntervall seconds, unless a turn is still running, kompass picks a target
 * rotation that looks along world +Z with up turned toward the point (100, 2000, 0). It then
 * starts aktualiesieren, which eases toward that target every 0.06 seconds until within 0.2
 * degrees.
 */
using UnityEngine;
using System.Collections; 

public class Kompass : MonoBehaviour
{
    public float aktualisierungsIntervall =2;
    Quaternion zielRot;
    public bool aktualisieren=false;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(kompass());
    }
    IEnumerator kompass()
    {
        if (!aktualisieren)
            zielRot = Quaternion.LookRotation(new Vector3(0, 0, 1), new Vector3(100f, 2000f, 0f) - transform.position);
        
        aktualisieren = true;
        StartCoroutine(aktualiesieren());
        yield return new WaitForSeconds(aktualisierungsIntervall);
        StartCoroutine(kompass());
    }
    IEnumerator aktualiesieren()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, zielRot, Time.deltaTime * 2);
        if (Quaternion.Angle(transform.rotation, zielRot) < 0.2f)
        {
            aktualisieren = false;
        }
        if (aktualisieren)
        {
            yield return new WaitForSeconds(.06f);
            StartCoroutine(aktualiesieren());
        }
        else
        {
            yield return null;
        }
    }
}
