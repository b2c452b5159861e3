/*
 * Each frame sends the agent toward Ziel's position, and prints a message whenever the agent has a
 * path that is no longer being computed.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshAgentTests : MonoBehaviour {

    NavMeshAgent agent;
    public GameObject Ziel;
    public GameObject hasPath;
    public GameObject PathPending;

    void Start () {
        agent = GetComponent<NavMeshAgent>();
    }
	
	void Update () {
        agent.SetDestination(Ziel.transform.position);
        if (agent.hasPath && !agent.pathPending)
        {
            print("Was SOLL DAS?");
        }
    }
}
