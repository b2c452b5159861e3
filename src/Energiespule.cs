/*
 * aktivieren replaces the renderer's second material with aktivMaterial and writes the array back.
 * It then turns on the Light of the first child and removes this component after one second.
 */
using UnityEngine;

public class Energiespule : MonoBehaviour
{
    public Material aktivMaterial;



    public void aktivieren()
    {
        Material[] materials = GetComponent<MeshRenderer>().materials;
        materials[1] = aktivMaterial;
        GetComponent<MeshRenderer>().materials = materials;
        transform.GetChild(0).GetComponent<Light>().enabled = true;
        Destroy(this, 1f);
    }


}
