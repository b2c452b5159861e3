/*
 * Places Anzahl random prefabs on the terrain at start by casting rays down from height 50 at
 * random points, then removes this component.
 */
using UnityEngine;
using UnityEngine.AI;

public class InstantiateObjects : MonoBehaviour {
    public GameObject[] toSpawn;
    public int Anzahl;

    void Start ()
    {
        int terrainLayer = gameObject.layer;
        // Moves this object to layer 12 for the raycasts and restores its own layer afterwards.
        gameObject.layer = 12;
        for (int i = 0; i < Anzahl; i++)
        {

            // Random.Range with int arguments excludes the upper bound, so x and z are whole
            // numbers from 0 to 199.
            float x = Random.Range(0, 200);
            float z = Random.Range(0, 200);
            RaycastHit hit;
            Ray ray = new Ray(new Vector3(x, 50, z), Vector3.down);

            if (Physics.Raycast(ray, out hit))
            {
                // Only hits on the collider named Terrain (1) produce a spawn; other hits and
                // misses leave that attempt empty, so fewer than Anzahl objects may appear.
                if (hit.collider.name == "Terrain (1)")
                {
                    GameObject instantied = Instantiate(toSpawn[Random.Range(0, toSpawn.Length)], hit.point, Quaternion.Euler(0, Random.Range(0, 360), 0));
                    // Random.Range(1, 3) yields 1 or 2, so feindlich is true for about half the
                    // spawns.
                    instantied.GetComponent<NPC1>().feindlich = 1 == Random.Range(1, 3);
                    if (!instantied.GetComponent<NavMeshAgent>().isOnNavMesh) {
                            Destroy(instantied);
                            // The replacement is placed at the same point and is not checked
                            // again.
                            GameObject ersatz = Instantiate(toSpawn[Random.Range(0, toSpawn.Length)], hit.point, Quaternion.Euler(0, Random.Range(0, 360), 0));
                            ersatz.GetComponent<NPC1>().feindlich = 1 == Random.Range(1, 3);
                        }
                }
            }
        }
        gameObject.layer = terrainLayer;
        Destroy(this);
	}
	

}
