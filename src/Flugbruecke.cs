/*
 * A floating bridge that sways and travels. One loop picks a new random tilt every two seconds,
 * and Update slerps toward it. move flies the bridge between its start position and andereSeite.
 * When the bridge is not flying, anything stepping on makes it drift toward the player after one
 * second. StartFliegen switches wing swing speed, sound and particles between flight and rest.
 * Objects that enter ride as children, and the player is released again on leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Flugbruecke : MonoBehaviour
{
    private GameController gc;
    private GameObject player;

    public GameObject fluegel;
    /// <summary>
    /// Filled in Start from the children of fluegel, in order.
    /// </summary>
    private Pendelrotation[] pendelrotation = new Pendelrotation[8];
    public ParticleSystem[] ps;
    public bool isFlying;
    private float randX;
    private float randZ;
    private float startTime;
    public float timeTakenDuringLerp = 50f;
    public AudioSource audio;
    public AudioClip flugBrueckeKontakt;
    public float distance;
    private float speed = .9f;
    public Vector3 andereSeite;
    /// <summary>
    /// Half-width of the random tilt range: 2 at rest, r during move, divided by 5 each time the
    /// player steps off.
    /// </summary>
    private float randomRange = 2;
    private Vector3 initialPosition;
    private Vector3 ziel;
    private Vector3 versatz;
    private Vector3 moveV3;
    private Coroutine drift;

    public UnityEvent Losfliegen;
    public UnityEvent Endanschlag;

    private void OnEnable()
    {
        StartCoroutine(setRandomRotValues());

        if (isFlying)
        {
            StartCoroutine(verschieben());
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        gc = GameController.Instance;
        player = gc.player;
        initialPosition = transform.position;
        int i = 0;
        foreach (Transform child in fluegel.transform)
        {
            pendelrotation[i] = child.gameObject.GetComponent<Pendelrotation>();
            i++;
        }
        StartFliegen(false);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Every collider that enters is parented, not just the player, so it rides along.
        other.transform.parent = transform;
        if (drift != null) StopCoroutine(drift);
        // A bridge that is not flying starts drifting one second after something enters; a flying
        // bridge keeps its course.
        if (!isFlying) Invoke("moveByPlayer", 1f);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            other.transform.parent = null;
            // Unparenting leaves the player in the bridge's scene, so it is marked
            // DontDestroyOnLoad again to survive scene loads.
            DontDestroyOnLoad(player);
            if (isFlying)
            {
                // In flight the bridge turns toward the nearer end. Example: 3 units from
                // initialPosition and 10 from andereSeite sends it back to initialPosition.
                if (Vector3.Distance(transform.position, andereSeite) > Vector3.Distance(transform.position, initialPosition))
                {
                    ziel = initialPosition;
                }
                else
                {
                    ziel = andereSeite;
                }
                versatz = Vector3.Normalize((ziel - transform.position));
            }
            
            randomRange = randomRange/5;
            // Stops every coroutine on this bridge, then starts the sway-target loop and a running
            // flight again.
            StopAllCoroutines();
            StartCoroutine(setRandomRotValues());
            if (isFlying) StartCoroutine(verschieben());
            // A drift still pending from stepping on less than a second ago would follow the player off the bridge.
            CancelInvoke("moveByPlayer");
            // Clears the drift velocity so the next ride starts from rest.
            moveV3 = Vector3.zero;
            StartFliegen(false);
          print("EXIT");
        }
    }

    private void Update()
    {
        // startTime resets every two seconds. With timeTakenDuringLerp 50 the weight reaches 0.04
        // after two seconds, and because each frame slerps from the current rotation, the tilt
        // eases toward the target.
        float lerpValue = ((Time.time - startTime) / timeTakenDuringLerp);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(randX, 180, randZ), (lerpValue));
    }

    private void moveByPlayer()
    {
        drift = StartCoroutine(movebyPlayer());
        StartFliegen();
    }

    private IEnumerator movebyPlayer()
    {

        // Horizontal offset from the bridge to the player, capped at length 2. A player 5 units
        // east gives (2,0,0).
        Vector3 zumSpieler = new Vector3(transform.position.x,0f,transform.position.z);
        zumSpieler = new Vector3(player.transform.position.x,0f,player.transform.position.z) - zumSpieler;
        if (zumSpieler.magnitude > 2f) zumSpieler = zumSpieler.normalized * 2f;
        // moveV3 moves toward that offset by a third of the frame time each frame, so the drift
        // speeds up and slows down smoothly, up to 2 units per second.
        moveV3 = Vector3.Lerp(moveV3,zumSpieler,Time.deltaTime/3);
        yield return null;
        transform.position += moveV3 * Time.deltaTime;
        // The coroutine replaces itself every frame and stores the new one in drift, so that
        // OnTriggerEnter and verschieben can stop it.
        StopCoroutine(drift);
        drift = StartCoroutine(movebyPlayer());
    }
    public void move(int r = 20)
    {
        isFlying = true;
        randomRange = r;
        StartFliegen();
        // Within 1 unit of andereSeite it flies back to initialPosition, otherwise to andereSeite,
        // so repeated calls shuttle between both ends.
        if (Vector3.Distance(transform.position, andereSeite) < 1)
        {
            ziel = initialPosition;
        }
        else
        {
            ziel = andereSeite;
        }
        DontDestroyOnLoad(player);
        versatz = Vector3.Normalize(ziel - transform.position);

        Losfliegen.Invoke();
        StartCoroutine(verschieben());
    }

    private IEnumerator verschieben()
    {
        yield return null;
        // Moves at 0.9 units per second and snaps onto ziel once within 0.02 or past it.
        transform.position += versatz * speed * Time.deltaTime;
        if (Vector3.Distance(transform.position, ziel) < 0.02 || Vector3.Dot(ziel - transform.position, versatz) < 0)
        {
            // On arrival the tilt range goes back to 2 and any drift stops, so the bridge rests at
            // that end until move is called again.
            randomRange = 2;
            transform.position = ziel;
            isFlying = false;
            audio.PlayOneShot(flugBrueckeKontakt);
            StartFliegen(false);
            if (drift != null) StopCoroutine(drift);
            Endanschlag.Invoke();
        }
        else
        {
            StartCoroutine(verschieben());
        }
    }

    private IEnumerator setRandomRotValues()
    {
        randX = Random.Range(-randomRange, randomRange);
        randZ = Random.Range(-randomRange, randomRange);
        // Resetting startTime starts Update's slerp weight again from zero for the new target.
        startTime = Time.time;
        yield return new WaitForSeconds(2f);
        StartCoroutine(setRandomRotValues());
    }

    /// <summary>
    /// With true, the wing pieces swing fast (lerp time .045 to .055), the sound plays at volume 1
    /// and pitch 1.7, and the particles play. With false they swing slowly (.25 to .5), the sound
    /// drops to volume .5 and pitch .7, and the particles stop.
    /// </summary>
    private void StartFliegen(bool start = true)
    {
        if (start)
        {
            foreach (Pendelrotation item in pendelrotation)
            {
                item.timeTakenDuringLerp = Random.Range(.045f,.055f);
            }
            audio.volume = 1;
            audio.pitch = 1.7f;
            foreach (ParticleSystem item in ps)
            {
                item.Play();
            }
        }
        else
        {
            foreach (Pendelrotation item in pendelrotation)
            {
                item.timeTakenDuringLerp = Random.Range(.25f, .5f);
            }
            audio.volume = .5f;
            audio.pitch = .7f;
            foreach (ParticleSystem item in ps)
            {
                item.Stop();
            }
        }
    }

    /// <summary>
    /// The speed argument sets the contact sound volume, minus 0.1. Hitting layer 9 reverses the
    /// drift so the bridge bounces away.
    /// </summary>
    public void collison(float speed,Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            audio.PlayOneShot(flugBrueckeKontakt,speed-0.1f);
            moveV3 = -moveV3;
        }
    }
}
