/*
 * While a collider stays in the trigger, the static RingD flag is set and Kerze is shown; an exit
 * clears both.
 */
using UnityEngine;

public class RingDTrigger : MonoBehaviour {

    public static bool RingD;
    public GameObject Kerze;



    void OnTriggerStay(Collider other)
    {
        RingD = true;
        Kerze.SetActive(true);
    }

    void OnTriggerExit(Collider other)
    {
        RingD = false;
        Kerze.SetActive(false);
    }
}
