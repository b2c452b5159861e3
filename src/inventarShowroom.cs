/*
 * Displays one inventory item as a 3D model for inspection. OnEnable instantiates the prefab named
 * after Item from Resources/Inventar under this object, puts it on layer 5, adds RotateXYZ and
 * Bounds components, and picks a random cubemap for the reflection probe. OnDisable destroys the
 * instance and re-enables the automatic components. In Update the mouse can zoom, pan the item or
 * orbit the camera, and each of these switches off RotateXYZ or distanceByBounds until Reset is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventarShowroom : MonoBehaviour
{
    public InventarItem Item;
    public Transform Kamera;
    public GameObject boundingBox;
    public GameObject Resetbutton;

    

    GameObject InvItem;
    Bounds bounds;
    RotateXYZ rotXYZ;
    public Cubemap[] cubemap;
    distanceByBounds dbb;

    float lastdist;
    
    private void OnEnable()
    {
        if (Item == null)
        {
            print("NoItem");
            return;
        }

        InvItem = Instantiate(Resources.Load("Inventar/" + Item.Name, typeof(GameObject)) as GameObject, transform);
        InvItem.transform.localPosition = Vector3.zero;
        InvItem.transform.rotation = Quaternion.identity;
        // Only the root and its direct children are moved to layer 5; deeper descendants keep
        // their own layer.
        InvItem.layer = 5;
        foreach (Transform child in InvItem.transform)
        {
            child.gameObject.layer = 5;
        }

        bounds = InvItem.AddComponent<Bounds>();
        bounds.boundObject = boundingBox;

        rotXYZ = InvItem.AddComponent<RotateXYZ>();
        rotXYZ.Yspeed = 100;
        rotXYZ.Zspeed = 5;

        // The third child must carry the ReflectionProbe, and cubemap needs at least one entry.
        transform.GetChild(2).GetComponent<ReflectionProbe>().customBakedTexture = cubemap[Random.Range(0, cubemap.Length)];
        InvItem.transform.rotation = Quaternion.Euler(0, -50, 0);
    }
    void Awake()
    {
        // The showroom survives scene loads. The camera's distanceByBounds is looked up once here
        // and is used later by OnDisable and Reset.
        DontDestroyOnLoad(gameObject);
        dbb = Kamera.gameObject.GetComponent<distanceByBounds>();
    }

    void Update()
    {
        // Nothing to move when OnEnable found no item.
        if (!InvItem) return;
        // distance for motions (translation, zoom)
        float distance = Vector3.Distance(Kamera.position, boundingBox.transform.position);

        //zoom
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // Zoom and pan steps are scaled by the current camera distance, so movement feels
            // similar whether the camera is near or far.
            Kamera.position += Kamera.transform.forward * Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 350 * distance;
            rotXYZ.enabled = false;
            dbb.enabled = false;
        }

        //translation
        if (Input.GetMouseButton(2))
        {
            Vector3 dir = Kamera.transform.right * Input.GetAxis("Mouse X") + Kamera.transform.up * Input.GetAxis("Mouse Y");
            InvItem.transform.position += dir * Time.deltaTime * 5 * distance;
            Resetbutton.SetActive(true);
        }

        // orbit around
        if (Input.GetMouseButtonDown(0))
        {
            rotXYZ.enabled = false;
            dbb.enabled = false;
            lastdist = Vector3.Distance(Kamera.position, boundingBox.transform.position);
            Resetbutton.SetActive(true);
         }

        if (Input.GetMouseButton(0))
        {
            Vector3 dir = Kamera.transform.up * Input.GetAxis("Mouse Y") + Kamera.transform.right * Input.GetAxis("Mouse X");
            // The camera is first shifted sideways. It is then moved along its forward axis by
            // however much its distance to the bounding box grew, which keeps the radius roughly
            // constant while orbiting.
            Kamera.position -= dir / 4 * lastdist;
            float diff = Vector3.Distance(Kamera.position, boundingBox.transform.position) - lastdist;
            Kamera.position += Kamera.transform.forward * diff;
            
            lastdist = Vector3.Distance(Kamera.position, boundingBox.transform.position);
        }
    }

    public void Reset()
    {
        rotXYZ.enabled = true;
        dbb.enabled = true;
        // Only the item's position is restored; the camera stays where it is.
        InvItem.transform.position = transform.position;
    }

    private void OnDisable()
    {
        if (InvItem)
        {
            Destroy(InvItem);
        }
        if (rotXYZ)
        {
            rotXYZ.enabled = true;
        }
        dbb.enabled = true;
        if (Resetbutton)
        {
            Resetbutton.SetActive(false);
        }
    }
}
