/*
 * Counts hits signalled by setting the public destroy flag, and each hit plays Flare. The second
 * hit starts a breakdown: stronger flare emission, the Eisenkroete destroy animation, an enabled
 * collider, and gears and blue lights switched to their destroy and flicker behaviour. It awards
 * points one or two seconds later and runs Endphase five to eight seconds later. The blauesLicht
 * objects are shown while this component is enabled and hidden when it is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class TechnikBox : MonoBehaviour {
    GameController gc;
    public GameObject[] zahnraeder;
    public GameObject Eisenkroete, Kroete;
    public GameObject Dagger;
    public ParticleSystem Flare;
    public ParticleSystem.EmissionModule emission1;
    public GameObject[] blauesLicht;

    public bool destroy;
    public int treffer = 0;

    public UnityEvent Destroyed;

    private void OnEnable() {
        foreach(GameObject go in blauesLicht) {
            go.SetActive(true);
        }
        
    }
    private void OnDisable() {
        foreach (GameObject go in blauesLicht) {
            go.SetActive(false);
        }
    }

    void Start() {
        // emission1 is a module handle, so assigning rateOverTime on it changes Flare itself.
        emission1 = Flare.emission;
        gc = GameController.Instance;
    }

    void Update() {
        if (destroy) {
            // Clearing the flag at once makes each set count as exactly one hit. Only a count of
            // exactly two starts the breakdown, so later hits just replay Flare.
            destroy = false;
            treffer++;
            Flare.Play();

            if (treffer == 2) {
                emission1.rateOverTime = 90;

                var em2 = Flare.transform.GetChild(1).GetComponent<ParticleSystem>().emission;
                em2.rateOverTime = 90;

                // Integer Random.Range excludes its maximum, so points come after 1 or 2 seconds
                // and Endphase after 5 to 8.
                Invoke("GiveEP", Random.Range(1, 3));
                Invoke("Endphase", Random.Range(5, 9));
                Eisenkroete.GetComponent<Animator>().SetBool("destroy", true);
                GetComponent<MeshCollider>().enabled = true;
                foreach (GameObject go in zahnraeder) {
                    go.GetComponent<Rotate>().destroy = true;
                }
                foreach (GameObject go in blauesLicht) {
                    go.GetComponent<NoiseFlacker>().enabled = true;
                }
            }
        }
    }

    void GiveEP() {
        gc.canvas1.ep.Add(15);
    }

    void Endphase() {
        // Fires Destroyed, then lets the dagger, the gears and Kroete fall under physics for a
        // while before their Rigidbodies are removed. It strips the Eisenkroete's behaviours,
        // destroys the lights and finally removes this component.
        Destroyed.Invoke();

        Dagger.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Destroy(Dagger.AddComponent<checkAusMapGefallen>(), 20);
        Destroy(Dagger.GetComponent<Rigidbody>(), 5);
        this.tag = "Untagged";

        Kroete.AddComponent<Rigidbody>();
        Destroy(Eisenkroete.GetComponent<Animator>());
        Destroy(Eisenkroete.GetComponent<Verschieben1>());
        Destroy(Eisenkroete.GetComponent<spielzeugKroeten>());

        Destroy(GetComponent<AudioSource>());
        Flare.Stop();
        Destroy(Flare.gameObject, 4f);
        foreach (GameObject go in zahnraeder) {
            Destroy(go.GetComponent<Rotate>());
            Destroy(go.AddComponent<Rigidbody>(), 5);
            Destroy(Kroete.GetComponent<Rigidbody>(), 20);
        }

        foreach (GameObject go in blauesLicht) {
            Destroy(go);
        }

        Destroy(this);
    }
}
