/*
 * A spider that crawls over walls and ceilings along surface normals, stops and starts at random,
 * and curls up and falls when it hangs too steeply or loses ground. Update moves it while it is
 * neither falling, rolling nor stopped. A fall makes the Rigidbody dynamic, and any collision
 * switches to ausrollen. ausgerollt then restores kinematic crawling once the spider is slow and
 * over ground. newRand, stopSpider and checkDeckenWinkel run on independent timers, and dead and
 * OutsideMap end the spider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spider : MonoBehaviour
{

    public float HoehenAnpassungSpeed = 5f;
    public float steeringSpeed = 5f;
    public float Offset = 0.2f;
    public float rayLength = 0.5f;
    public float baseSpeed = 1f;

    float animspeed;

    /// <summary>
    /// drehWinkel grows by drehRate per second until newRand resets it; tempoFaktor scales both
    /// movement and animation speed.
    /// </summary>
    float drehWinkel, drehRate, tempoFaktor, elapsedTime;

    int collisionCounter = 0;

    public bool spiderStopped, fallen, ausrollen, drehum, booli;

    Quaternion GrndNrm2objRot;

    Color color = Color.green;

    Animator anim;
    Rigidbody rb;
    Vector3 abgrundpos;
    // Start is called before the first frame update
    void Start()
    {

        gameObject.AddComponent<DestroyMeAtStart>().delay = 400;
        // The interval is rolled once per spider (6 to 10 s), and each call picks a new turn rate
        // and speed.
        InvokeRepeating(nameof(newRand), 0f, Random.Range(6, 11));
        rb = GetComponent<Rigidbody>();
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        // Kinematic while crawling, so the code rather than physics moves it until a fall.
        rb.isKinematic = true;
        anim = GetComponent<Animator>();
        animspeed = anim.speed;
        // Compensates for the ray starting rayLength above the pivot; with rayLength 0.5 the body
        // rests 0.2 above the hit.
        Offset += 0.5f;
        StartCoroutine(stopSpider());
        StartCoroutine(checkDeckenWinkel());
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 oldposition = transform.position;
        if (!fallen && !ausrollen && !spiderStopped)
        {
            if (Physics.Raycast(oldposition + transform.up * rayLength, -transform.up, out RaycastHit hit, 1f))//Vektor.down ist (0,-1,0)
            {
                transform.position = Vector3.Slerp(oldposition, oldposition - transform.up * (hit.distance - Offset), Time.deltaTime * HoehenAnpassungSpeed);
                // The forward step is baseSpeed × tempoFaktor / 6 per second; 1 × 1.8 gives 0.3
                // units per second.
                transform.Translate(0, 0, baseSpeed * tempoFaktor * (Time.deltaTime / 6));
                // Parenting to the hit collider makes the spider ride along with moving surfaces.
                transform.parent = hit.collider.gameObject.transform;

                GrndNrm2objRot = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
                // The growing extra yaw bends the path into a curve; drehRate 2 adds 2 degrees per
                // second.
                GrndNrm2objRot *= Quaternion.Euler(0, drehWinkel, 0);
                drehWinkel += Time.deltaTime * drehRate;

                transform.rotation = Quaternion.Slerp(transform.rotation, GrndNrm2objRot, Time.deltaTime * steeringSpeed);
            }
            else
            {
                // Losing ground forces a fall at once; falling sets fallen, so this branch does
                // not repeat during that fall.
                StartCoroutine(checkDeckenWinkel(true));
                transform.parent = null;

            }
        }
        if (ausrollen)
        {
            elapsedTime += Time.deltaTime;

            // After 15 s of rolling without settling, OutsideMap checks whether the spider left
            // the map.
            if(elapsedTime > 15)//rausgefallen von einem höheren punkt
            {
                OutsideMap();
            }
            bool bodenGefunden;
            if (Physics.Raycast(transform.position + transform.up * rayLength, -transform.up, out RaycastHit hit, 1f))//Vektor.down ist (0,-1,0)
            {
                bodenGefunden = true;
                color = Color.green;
            }
            else
            {
                bodenGefunden = false;
                color = Color.red;
            }
            // The spider settles only after 0.6 s, below 1 unit/s and with ground under its ray.
            if (elapsedTime > 0.6f)
            {
                if (rb.velocity.magnitude < 1)
                {
                    if (bodenGefunden)
                    {
                        ausgerollt();
                        elapsedTime = 0f;
                    }
                }
            }
        }
    }

    void newRand()
    {
        drehWinkel = 0;
        drehRate = Random.Range(-2.2f, 2.2f);
        tempoFaktor = Random.Range(0.8f, 2.7f);
    }

    /// <summary>
    /// Toggles between paused and moving every 3–11 s; the moving animation speed is scaled by
    /// tempoFaktor.
    /// </summary>
    IEnumerator stopSpider()
    {
        // The flag is flipped after this, so a stopped spider gets its animation restarted and a
        // moving one is frozen.
        if (spiderStopped)
        {
            anim.speed = animspeed * tempoFaktor;
        }
        else
        {
            anim.speed = 0;
        }
        spiderStopped = !spiderStopped;
        yield return new WaitForSeconds(Random.Range(3, 12));
        StartCoroutine(stopSpider());
    }
    IEnumerator checkDeckenWinkel(bool forcefallen = false)
    {
        // Falls when its up axis is within 27 degrees of straight down, which means hanging under
        // a ceiling, or when forced; checked every 4 s.
        if ((!fallen && Vector3.Angle(Vector3.down, transform.up) < 27f) |forcefallen)
        {
            falling();
        }
        yield return new WaitForSeconds(4f);
        StartCoroutine(checkDeckenWinkel());

    }
    void falling()
    {
        anim.SetBool("Einrollen", true);
        anim.speed = animspeed;
        rb.isKinematic = false;
        fallen = true;
        // Two seconds after the fall starts, OutsideMap removes the spider if it is below y −50.
        Invoke(nameof(OutsideMap), 2f);
        // While curled, the ground ray starts 0.4 below the pivot along its up axis.
        rayLength = -0.4f;
    }
    public void dead()
    {
        // Cancels all timers and loops, curls up with faster animation, removes the Animator after
        // 2 s, makes the capsules solid and removes them after 70 s, then drops this component so
        // Update stops.
        CancelInvoke();
        StopAllCoroutines();
        ausrollen = false;
        anim.SetBool("Einrollen", true);
        anim.speed = animspeed + 1;
        fallen = true;
        Destroy(anim,2);
        foreach (var c in GetComponents<CapsuleCollider>())
        {
            c.isTrigger = false;
            Destroy(c, 70);
        }
        Destroy(this);
    }

    void ausgerollt()
    {
        rb.isKinematic = true;
        rayLength = 0.5f;
        fallen = false;
        anim.SetBool("Einrollen", false);
        ausrollen = false;

    }

    private void OnCollisionEnter(Collision collision)
    {
        collisionCounter++;
        // The counter is reset on reaching 1, so each collision starts ausrollen.
        if (collisionCounter == 1)
        {
            fallen = false;
            ausrollen = true;
            collisionCounter = 0;
        }
    }

    void OutsideMap()//müll entsorgen
    {
        // Only spiders below y −50 are removed; admins also get a hint with the object name.
        if (transform.position.y < -50)
        {
            Destroy(gameObject);
            CancelInvoke();
            GameController gc = GameController.Instance;
            if (gc.CheckAdmin())
            {
                gc.hinweis1.Add("Rausgefallen: " + gameObject.name, "",2f);
            }
        }
    }

    void umdrehen()
    {
        // booli marks that abgrundpos is recorded; while moving, the spider steps backward with
        // reversed animation until it is 0.3 units away, then both flags clear.
        if (!booli)
        {
            abgrundpos = transform.position;
            anim.SetBool("Einrollen", false);
        }
        booli = true;
        if (!spiderStopped)
        {
            transform.Translate(0, 0, -baseSpeed * tempoFaktor * (Time.deltaTime / 6));
            anim.speed = -animspeed * tempoFaktor;
            GrndNrm2objRot *= Quaternion.Euler(0, drehWinkel, 0);
            drehWinkel += Time.deltaTime * drehRate;
        }
        if (Vector3.Distance(transform.position, abgrundpos) > 0.3f)
        {
            drehum = false;
            booli = false;
        }
    }
}
