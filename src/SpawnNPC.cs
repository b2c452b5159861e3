using UnityEngine;

public class SpawnNPC : MonoBehaviour
{
    public GameObject[] toSpawn;
    public Transform player;
    public float dist;
    public bool gespawnt;
    int r;

    void Start()
    {
        if (player == null) { player = GameObject.FindGameObjectWithTag("Player").transform; }
        Cursor.visible = false;
    }

    void Update()
    {
        dist = Vector3.Distance(transform.position, player.position);
        if (dist > 50 && !gespawnt)
        {

            Vector3 basisPos = player.transform.position;
            Vector3 forward = player.transform.forward;

            r = Random.Range(-5, 25);
            float multi = 70 - r;
            Vector3 spawnPosNPC = basisPos + forward * multi + new Vector3(Random.Range(-20, 20), 0, 0);

            Instantiate(toSpawn[Random.Range(0, toSpawn.Length)], spawnPosNPC, Quaternion.identity);

            gespawnt = true;
        }
    }
}
