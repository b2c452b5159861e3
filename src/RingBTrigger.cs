/*
 * While a collider stays in the trigger, the static RingB flag is set and Kerze is shown; an exit
 * clears both.
 */
using UnityEngine;

public class RingBTrigger : MonoBehaviour {

    public static bool RingB;
    public GameObject Kerze;



    void OnTriggerStay(Collider other)
    {
        RingB = true;
        Kerze.SetActive(RingB);
    }

    void OnTriggerExit(Collider other)
    {
        RingB = false;
        Kerze.SetActive(RingB);
    }
}
