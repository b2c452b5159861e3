/*
 * Spawns a spider every newSpiderAlle seconds, starting after 1 s, at a spawn point with a random
 * size factor of 0.7 to 1.3 that also scales its speed and height offset.
 */
using UnityEngine;

public class SpawnSpiders : MonoBehaviour
{

    public GameObject toSpawn;
    public Transform[] spawnPoint;
    public int newSpiderAlle = 7;
    int spawnIndex;
    Spider spider;
    public Material[] spidermaterials;
    void Start()
    {
        InvokeRepeating(nameof(Spawn), 1, newSpiderAlle);
    }

    void Spawn()
    {
        float rnd = Random.Range(0.7f, 1.3f);
        GameObject newspider = Instantiate(toSpawn, spawnPoint[spawnIndex].position, spawnPoint[spawnIndex].rotation);
        newspider.transform.localScale = new Vector3(rnd, rnd, rnd);
        newspider.GetComponent<Animator>().enabled = true;
        // One spider in five (the value 2 out of 0 to 4) gets spidermaterials[0] as its first
        // material.
        if (Random.Range(0, 5) == 2)
        {
            Material[] m = newspider.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials;
            m[0] = spidermaterials[0];
            newspider.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials = m;
        }
        spider = newspider.GetComponent<Spider>();
        spider.baseSpeed *= rnd;
        spider.Offset *= rnd;

        // The next spawn uses point 0 or 1.
        spawnIndex = Random.Range(0, 2);
        newspider.transform.Rotate(0, Random.Range(0, 359), 0);
        // spider holds only the latest spawn, so its script is enabled 0.2 s later through that
        // reference.
        Invoke(nameof(EnableSpiderScript), 0.2f);
    }
    void EnableSpiderScript()
    {
        spider.enabled = true;
    }
}
