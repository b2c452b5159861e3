using UnityEngine;

public class ShowAnimatorState : MonoBehaviour
{
    public float fick;
    public Animation anim1;

    private UnityEngine.AI.NavMeshAgent navmeshagent;

    void Start()
    {
        navmeshagent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        anim1 = GetComponent<Animation>();
    }

    void Update()
    {
        fick = anim1["Take 001"].normalizedTime % 1;
        if (fick < 0.5f)
        {
            navmeshagent.speed = 1.2f;
        }
        else
        {
            navmeshagent.speed = 0.1f;
        }
    }
}
