using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShootableObject : MonoBehaviour
{
    private GameController gc;

    public UnityEvent<Hit> shootDamage;
    public UnityEvent<Beat> beatDamage;
    public float volume = 0.55f;
    public AudioClip[] destroySounds;
    public bool showZielfadenkreuz = true;
    public string showNPC = "";

    [HideInInspector] public string SOname;

    [Header("This is a ...")]
    public bool Bottle = true;
    public bool NPC;
    public bool Spider;
    public bool Assel;
    public bool SplashOnly;
    private bool deadSpider;

    public float schadensmultiplikator = 1f;

    Rigidbody rb;

    [Header("Set if SplashOnly or NPC")]
    public ParticleSystem splash;

    [Header("Set if NPC")]
    public NPC1 npc1;

    void Start()
    {
        gc = GameController.Instance;
    }

    public void hitShootable(Hit hit)
    {
        print("Attacker: " + hit.shooter);
        hit.schaden *= schadensmultiplikator;
        shootDamage.Invoke(hit);
        
        if (Bottle)
        {
            AddItem itemScript = GetComponent<AddItem>();
            if (itemScript) { Destroy(itemScript); }

            Aktion aktion = GetComponent<Aktion>();
            if (aktion) { Destroy(aktion); }

            MeshRenderer mrBottle = GetComponent<MeshRenderer>();
            if (mrBottle) { Destroy(mrBottle); }

            GameObject toDestroy = transform.GetChild(1).gameObject;
            if (toDestroy) { Destroy(toDestroy); }

            MeshCollider mc = GetComponent<MeshCollider>();
            if (mc) { Destroy(mc); }
            BoxCollider bc = GetComponent<BoxCollider>();
            if (bc) { Destroy(bc); }

            GameObject flaschenScherben = transform.GetChild(0).gameObject;
            flaschenScherben.SetActive(true);

            AudioSource.PlayClipAtPoint(destroySounds[Random.Range(0, destroySounds.Length)], transform.position, volume);

            Rigidbody oldrb = transform.root.GetComponent<Rigidbody>();
            if (oldrb) { Destroy(oldrb); }

            foreach (Transform trans in flaschenScherben.transform)
            {
                Rigidbody shardRb = trans.GetComponent<Rigidbody>();
                if (shardRb && hit.ray.direction != Vector3.zero) { shardRb.AddForce(hit.ray.direction.normalized * 120); }
                if (shardRb) { Destroy(shardRb, 5f); }

                mc = trans.gameObject.GetComponent<MeshCollider>();
                if (mc) { Destroy(mc, 5f); }
            }

            gc.speichern.addDeleteObject(name);

            Destroy(this);
        }

        if (NPC)
        {
            npc1.AddDamage(hit, splash);
        }

        if (deadSpider)
        {
            if (rb && hit.ray.origin != Vector3.zero) { rb.AddForce(hit.ray.direction * (600 / hit.rayHit.distance)); }
            if (splash)
            {
                splash.Play();
            }
        }
        else
        {
            if (Spider)
            {
                GetComponent<Spider>().dead();
                transform.GetChild(2).gameObject.SetActive(true);
                AudioSource.PlayClipAtPoint(destroySounds[Random.Range(0, destroySounds.Length)], transform.position, 0.7f);

                Spider = false;
                deadSpider = true;
                splash = transform.GetChild(2).gameObject.GetComponent<ParticleSystem>();
                transform.parent = null;

                var emi = splash.emission;
                emi.rateOverTime = emi.rateOverTime.constant / 3;

                rb = GetComponent<Rigidbody>();
                if (rb)
                {
                    Destroy(rb, 60);
                    rb.isKinematic = false;
                    if (hit.ray.origin != Vector3.zero) { rb.AddForce(hit.ray.direction * (700 / hit.rayHit.distance)); }
                }
            }
            else
            {
                if (Assel)
                {
                    Quaternion normalAsQuaternion = Quaternion.FromToRotation(Vector3.up, hit.rayHit.normal);
                    ParticleSystem part = Instantiate(splash, hit.rayHit.point, normalAsQuaternion, hit.rayHit.collider.transform);
                    Destroy(part.gameObject, 5f);
                    part.transform.parent = gameObject.transform;
                    part.Play();
                }

                if (SplashOnly)
                {
                    print("hitP: " + hit.hitPoint + " | hitN: " + hit.hitPoint);
                    if (!splash) { return; }

                    Quaternion normalAsQuaternion = Quaternion.FromToRotation(Vector3.up, hit.rayHit.normal);
                    ParticleSystem part = Instantiate(splash, hit.rayHit.point, normalAsQuaternion, hit.rayHit.collider.transform);
                    Destroy(part.gameObject, 5f);
                    part.transform.parent = gameObject.transform;
                    part.Play();
                    if (destroySounds.Length > 0)
                    {
                        AudioSource.PlayClipAtPoint(destroySounds[Random.Range(0, destroySounds.Length)], transform.position);
                    }
                }
            }
        }
    }
}
