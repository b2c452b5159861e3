/*
 * Keeps its direct children active only while the player from GameController is within
 * aktivierungsDistanz. The children start hidden unless enabledChildsAtStart is set. A
 * self-restarting coroutine polls the distance every half second inside twice that radius and
 * every initialWaittime seconds farther out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class activateOnDistrance : MonoBehaviour {

    public float aktivierungsDistanz = 10;
    public float initialWaittime = 3;
    public bool enabledChildsAtStart;
    float waittime;
    float distance;
    Transform player;

    // Use this for initialization
    void Start () {

        waittime = initialWaittime;

        player = GameController.Instance.player.transform;

        if (!enabledChildsAtStart)
        {
            foreach(Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }


        StartCoroutine(checkDistance());

    }
	

	IEnumerator checkDistance() {

        distance = Vector3.Distance(transform.position, player.position);

        // With the defaults, at 15 units the next check comes after 0.5 s, and at 25 units after 3
        // s.
        if (distance < aktivierungsDistanz*2 )
            waittime = 0.5f;
        else
            waittime = initialWaittime;

       
        if (distance < aktivierungsDistanz)
        {
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        yield return new WaitForSeconds(waittime);
        StartCoroutine(checkDistance());
    }
}
