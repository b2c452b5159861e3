/*
 * Reacts when a collider leaves the trigger, judged by which side it leaves on. An exit behind the
 * forward direction (angle over 90°) fires passedZnegativ and shows ObjectstoHide. An exit in
 * front fires passedZ, hides those objects and adds ep to the canvas counter.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerTrigger : MonoBehaviour
{
    GameController gc;
    public int ep = 9;
    public GameObject[] ObjectstoHide;
    public UnityEvent passedZ;
    public UnityEvent passedZnegativ;
    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.Instance;

    }

    private void OnTriggerExit(Collider other)
    {
        if (Vector3.Angle(transform.forward, other.transform.position - transform.position) > 90f)
        {
            passedZnegativ.Invoke();
            foreach (GameObject o in ObjectstoHide)
            {
                if (o)
                {
                    o.SetActive(true);
                }
            }
        }
        else {
            passedZ.Invoke();
            foreach (GameObject o in ObjectstoHide)
            {
                if (o)
                {
                    o.SetActive(false);
                }
            }
            gc.canvas1.ep.Add(ep);

            // Zeroed so the points are given only once.
            ep = 0;
        }
    }
}
