/*
 * Walks a NavMeshAgent around a loop of waypoints, which are the children of walkCycle in
 * hierarchy order. Update sends the current waypoint every frame. checkDistance advances the index
 * every chckDistanceIntervall seconds once the agent is within 1.8 units, wrapping to 0 after the
 * last waypoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skarabeus1 : MonoBehaviour
{

    public GameObject walkCycle;
    Transform[] target;
    public int zielIndex;
    public float chckDistanceIntervall = 2f;
    UnityEngine.AI.NavMeshAgent agent;
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        int i = 0;
        target = new Transform[walkCycle.transform.childCount];
        foreach (Transform item in walkCycle.transform)
        {
            target[i] = item;
            i++;
        }
        StartCoroutine(checkDistance());
    }

    void Update()
    {
        agent.destination = target[zielIndex].position;
    }

    IEnumerator checkDistance()
    {
        if (Vector3.Distance(target[zielIndex].position, transform.position) < 1.8f)
        {
            zielIndex++;
        }
        if (zielIndex >= target.Length)
        {
            zielIndex = 0;
        }
        yield return new WaitForSeconds(chckDistanceIntervall);
        StartCoroutine(checkDistance());
    }

    /// <summary>
    /// nav(true) stops the agent, and nav(false) resumes it only if an agent exists and is stopped.
    /// </summary>
    public void nav(bool stop)
    {
        if (stop)
        {
            agent.isStopped = true;
        }
        else if (agent && agent.isStopped)
        {
            agent.isStopped = false;
        }
    }
}
