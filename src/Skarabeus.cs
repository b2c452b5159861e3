using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skarabeus : MonoBehaviour
{
    private GameController gc;

    public GameObject walkCycle;
    Transform[] targets;
    public int zielIndex = 0;
    public float erreichtBei = 1.4f;
    UnityEngine.AI.NavMeshAgent agent;

    public bool skarabeus;
    public Transform Mistkugel;

    GameObject anzeiger;

    void Start()
    {
        gc = GameController.Instance;

        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        int i = 0;
        targets = new Transform[walkCycle.transform.childCount];
        foreach (Transform t in walkCycle.transform)
        {
            targets[i] = t;
            i++;
        }

        StartCoroutine(checkTargetDist());
        if (skarabeus)
        {
            StartCoroutine(checkMistkugelDist());
        }
    }

    void Update()
    {
        agent.destination = targets[zielIndex].position;
    }

    private IEnumerator checkTargetDist()
    {
        if (Vector3.Distance(targets[zielIndex].position, transform.position) < erreichtBei)
        {
            zielIndex++;
            if (zielIndex >= targets.Length)
            {
                zielIndex = 0;
            }
        }

        yield return new WaitForSeconds(2);
        StartCoroutine(checkTargetDist());
    }

    private IEnumerator checkMistkugelDist()
    {
        if (Vector3.Distance(transform.position, Mistkugel.position) > 3)
        {
            MistkugelHolen();
        }
        yield return new WaitForSeconds(3);
        StartCoroutine(checkMistkugelDist());
    }

    private void MistkugelHolen()
    {
        Mistkugel.position = transform.GetChild(5).gameObject.transform.position;
    }

    private void OnDestroy()
    {
        Destroy(anzeiger);
    }
}
