using UnityEngine;

public class SpawnDeko : MonoBehaviour
{
    public string parentName = "DekoParent";
    public float rate = 0.5f;

    public GameObject parent;
    public GameObject[] toSpawn;
    GameObject spawn;
    GameObject lastSpawn;
    Camera camera;
    bool SpawnEnabled;


    void Start()
    {
        camera = Camera.main;
        if (!parent)
        {
            parent = new GameObject(parentName);
        }

        spawnNew();
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1") && SpawnEnabled)
        {
            SpawnEnabled = false;

            spawn.transform.parent = null;
            spawn.layer = 12;

            MeshCollider col = spawn.GetComponent<MeshCollider>();
            if (!col) { col = spawn.AddComponent<MeshCollider>(); }
            col.convex = true;

            Rigidbody rb = spawn.AddComponent<Rigidbody>();
            rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            rb.AddForce(camera.transform.TransformDirection(0, 0.2f, 5), ForceMode.Impulse);

            spawn.AddComponent<deleteIfFallen>();

            spawn.transform.parent = parent.transform;
            lastSpawn = spawn;

            Invoke("spawnNew", rate);
        }
        if (Input.GetButtonDown("Fire2"))
        {
            Destroy(lastSpawn);
        }
    }

    private void spawnNew()
    {
        int r = Random.Range(0, toSpawn.Length);
        print(r);
        spawn = Instantiate(toSpawn[r], camera.transform);
        spawn.isStatic = false;
        spawn.transform.position = camera.transform.position + camera.transform.TransformDirection(0, .1f, 1);
        spawn.transform.rotation = Random.rotation;
        SpawnEnabled = true;
    }
}
