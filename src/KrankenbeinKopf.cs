/*
 * Each frame copies the master's world rotation onto this object and then adds the korrektur Euler
 * offset.
 */
using UnityEngine;

public class KrankenbeinKopf : MonoBehaviour
{
    public Transform master;
    public Vector3 korrektur;
    void Update()
    {
        transform.rotation = master.rotation * Quaternion.Euler(korrektur);
    }//Update beendet
}//KrankenbeinKopf.cs beendet
