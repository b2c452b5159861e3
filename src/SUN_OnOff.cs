/*
 * While the object named FPSController stays in the trigger, SUN is hidden and GruftObjekte shown;
 * any collider leaving reverses both.
 */
using UnityEngine;

public class SUN_OnOff : MonoBehaviour
{

    public GameObject SUN;
    public GameObject GruftObjekte;


    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "FPSController")
        {
            SUN.SetActive(false);
            GruftObjekte.SetActive(true);

        }

    }
    private void OnTriggerExit(Collider other)
    {
        SUN.SetActive(true);
        GruftObjekte.SetActive(false);
    }

}
