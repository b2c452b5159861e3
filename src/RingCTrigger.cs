/*
 * While a collider stays in the trigger, the static RingC flag is set and Kerze is shown; an exit
 * clears both.
 */
using UnityEngine;

public class RingCTrigger : MonoBehaviour {

    public static bool RingC;
    public GameObject Kerze;



    void OnTriggerStay(Collider other)
    {
        RingC = true;
        Kerze.SetActive(true);
    }

    void OnTriggerExit(Collider other)
    {
        RingC = false;
        Kerze.SetActive(false);
    }
}
