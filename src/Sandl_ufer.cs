/*
 * A ground crawler that aligns to surface normals while wandering, pauses at random and turns to
 * threaten the player when close. Update moves it along the surface with a raycast unless it is
 * idle. checkPlayerDist runs every second and sets drohen inside 5 units, clearing it beyond 7.
 * Idle toggles pauses on random timers but postpones itself while drohen is set. AddDamage lowers
 * HP and makes the creature hostile; at zero HP it turns the creature into a physics corpse,
 * awards 15 points and removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sandläufer : MonoBehaviour
{
    GameController gc;
    public float TP = 70f;
    public float HP = 65f;
    public float HoehenAnpassungSpeed = 5f;
    public float steeringSpeed = 5f;
    public float Offset = 0.2f;
    public float rayLength = 0.5f;
    public float baseSpeed = 1f;
    /// <summary>
    /// Multiplies baseSpeed for movement and is also written to anim.speed; set by Idle and
    /// checkPlayerDist.
    /// </summary>
    float speed = 1f;
    public bool gehen = true;
    /// <summary>
    /// Added to the downward ray direction; after losing ground it becomes (0, 0, 0.4), which tilts
    /// the ray forward, and it keeps that value afterwards.
    /// </summary>
    Vector3 korV3;
    public bool feindlich;

    Color color = Color.green;

    public AudioSource audio;
    public AudioClip[] WarnSounds, HurtSounds, DieSounds;

    float animspeed;

    float i, drehung, r3, elapsedTime;

    Quaternion GrndNrm2objRot;

    public bool idle, verfolgen, angreifen, drohen;
    bool drohSoundon;

    public SphereCollider[] sc;
    Transform playerTr;
    Animator anim;
    GameObject anzeiger;

    private void Start()
    {
        gc = GameController.Instance;
        playerTr = gc.player.transform;
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(transform, feindlich);
        anim = GetComponent<Animator>();
        anim.speed = baseSpeed;
        // The ray starts rayLength above the pivot. With Offset 0.2 + 0.5 and rayLength 0.5, the
        // body settles 0.2 above the hit point.
        Offset += 0.5f;
        drehung = 7f;
        // The initial 7 is replaced at once, because NewRotationValue runs at time 0 and then
        // every 7 s.
        InvokeRepeating(nameof(NewRotationValue), 0f, 7f);

        // The first pause comes after 5 to 9 s, because the integer Random.Range excludes its
        // maximum.
        Invoke(nameof(Idle), Random.Range(5, 10));
        StartCoroutine(checkPlayerDist());
    }

    private void Update()
    {
        if (idle) { return; }

        Vector3 oldposition = transform.position;
        Vector3 start = oldposition + transform.up * rayLength;
        Vector3 dir = -transform.up + korV3;

        Debug.DrawRay(start, dir, color);


        if (!drohen)
        {
            // Outside threat mode, the pending warning-sound loop is cancelled so it can restart
            // on the next threat.
            CancelInvoke(nameof(DrohSounds));
            drohSoundon = false;
            if (Physics.Raycast(start, dir, out RaycastHit hit, 1f))//Vektor.down ist (0,-1,0)
            {
                color = Color.green;
                // Eases part of the way each frame toward the target height; with hit.distance 0.9
                // and Offset 0.7, the target lies 0.2 lower.
                transform.position = Vector3.Slerp(oldposition, oldposition - transform.up * (hit.distance - Offset), Time.deltaTime * HoehenAnpassungSpeed);
                transform.Translate(0f, 0f, baseSpeed * Time.deltaTime * speed);
                // Rotation that turns the current up axis onto the surface normal, blended in by
                // steeringSpeed so the creature follows slopes.
                GrndNrm2objRot = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
                transform.rotation = Quaternion.Slerp(transform.rotation, GrndNrm2objRot.normalized, Time.deltaTime * steeringSpeed);
                // drehung is a yaw in degrees applied every frame.
                transform.Rotate(0, drehung, 0, Space.Self);
            }
            else
            {
                // With no ground within 1 unit, it detaches from any parent and turns three times
                // as fast in the opposite direction to search for ground.
                transform.parent = null;
                color = Color.red;
                transform.Rotate(0, -3 * drehung, 0, Space.Self);
                korV3 = new Vector3(0, 0, 0.4f);
            }
        }
        else//drohen
        {
            if (Physics.Raycast(start, dir, out RaycastHit hit, 1f))//Vektor.down ist (0,-1,0)
            {
                GrndNrm2objRot = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
            }

            Quaternion TartgetRot = Quaternion.LookRotation(playerTr.position - transform.position, Vector3.up);
            // Yaw faces the player, while pitch and roll keep the last ground alignment.
            TartgetRot = Quaternion.Euler(GrndNrm2objRot.eulerAngles.x, TartgetRot.eulerAngles.y, GrndNrm2objRot.eulerAngles.z);

            transform.rotation = Quaternion.Slerp(transform.rotation, TartgetRot, Time.deltaTime * 10);

            // drohSoundon makes DrohSounds start only once; it then reschedules itself every 2 to
            // 7 s until drohen ends.
            if (!drohSoundon)
            {
                DrohSounds();
            }

        }
    }

    void DrohSounds()
    {
        drohSoundon = true;
        audio.PlayOneShot(WarnSounds[Random.Range(0, WarnSounds.Length)]);
        Invoke(nameof(DrohSounds), Random.Range(2, 8));
    }

    public void AddDamage(Hit hit)
    {
        HP -= hit.schaden;
        // The first hit turns a peaceful creature hostile and updates its indicator.
        if (!feindlich)
        {
            feindlich = true;
            anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(transform, feindlich);
        }
        if (HP <= 0)
        {
            anim.speed = 1.3f;
            anim.SetBool("Dead", true);
            Destroy(GetComponent<KeepDistByRaycastDelme>());
            Destroy(anzeiger);
            // The sc colliders and an added Rigidbody let the corpse fall. Removing the tag and
            // Aktion ends interaction, and destroying this component calls OnDestroy, which stops
            // its coroutines.
            foreach (var col in sc)
            {
                col.enabled = true;
            }
            gameObject.AddComponent<Rigidbody>();
            gc.canvas1.ep.Add(15);
            audio.PlayOneShot(DieSounds[Random.Range(0, DieSounds.Length)]);
            GetComponentsInChildren<ShootableObject>();
            tag = "Untagged";
            Destroy(GetComponent<Aktion>());
            Destroy(this);
        }
        else
        {
            audio.PlayOneShot(HurtSounds[Random.Range(0, HurtSounds.Length)]);
        }
    }

    void NewRotationValue()
    {
        // An integer from −9 to 8 times the current frame time; at 60 fps, a 6 gives 0.1 degrees
        // per frame.
        drehung = Random.Range(-9, 9) * Time.deltaTime;
    }

    IEnumerator checkPlayerDist()
    {
        float dist = Vector3.Distance(transform.position, playerTr.position);
        // The 5 and 7 unit limits form a band in which the current state is kept.
        if (dist < 5f)
        {
            anim.enabled = true;
            speed = 0.8f;
            anim.speed = speed;
            idle = false;
            anim.SetBool("drohen", true);
            GetComponent<KeepDistByRaycastDelme>().enabled = false;
            drohen = true;
        }
        if (dist > 7)
        {
            anim.SetBool("drohen", false);
            GetComponent<KeepDistByRaycastDelme>().enabled = true;
            drohen = false;
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(checkPlayerDist());
    }

    void Idle()
    {
        // While threatening, it retries every 9 s without changing state.
        if (drohen)
        {
            Invoke(nameof(Idle), 9f);
            return;
        }
        int minWartezeit, maxWartezeit;
        // Ending a pause restarts the animation at a random speed of 1 to 2.5 for 5 to 11 s;
        // starting a pause freezes the animator for 3 to 5 s.
        if (idle)
        {
            anim.enabled = true;
            minWartezeit = 5;
            maxWartezeit = 12;
            speed = Random.Range(1, 2.5f);
            anim.speed = speed;
        }
        else
        {
            anim.enabled = false;
            minWartezeit = 3;
            maxWartezeit = 6;
        }
        Invoke(nameof(Idle), Random.Range(minWartezeit, maxWartezeit));
        idle = !idle;
    }
    void OnDestroy()
    {
        Destroy(anzeiger);
        StopAllCoroutines();
    }
}
