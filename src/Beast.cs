/*
 * Moves a small creature over whatever surface lies below it. Each frame a downward ray keeps it
 * at a fixed height, tilts it toward the surface normal and parents it to the hit collider so it
 * rides that object. Forward speed comes from tempoFaktor, which the stopSpider loop switches
 * between zero and a random value. A timer destroys the creature once it leaves a fixed box, and
 * OnDestroy plays the roll-up animation.
 */
using System.Collections;
using UnityEngine;

public class Beast : MonoBehaviour
{
    public float HoehenAnpassungSpeed = 5f;
    public float steeringSpeed = 5f;
    public float Offset = 0.2f;
    public float rayLength = 0.5f;
    public float baseSpeed = 1f;
    Color color = Color.green;
    float animspeed, drehWinkel, drehRate, tempoFaktor, elapsedTime;
    Quaternion GrndNrm2objRot;
    Animator anim;
    Vector3 abgrundpos;
    int collisionCounter;
    public bool spiderStopped, fallen, ausrollen, drehum, booli;

    private void Start()
    {
        RaycastHit bodenHit;

        // center of the object, one unit up, towards ground
        if (Physics.Raycast(transform.position + transform.up * 0.5f, -transform.up, out bodenHit, 1))
        {
            // This leaves the pivot Offset above the hit point. For example, with ground 0.3 below
            // the pivot the distance is 0.8, so with Offset 0.2 the creature moves down 0.1 and
            // ends 0.2 above the ground.
            transform.position = transform.position - transform.up * (bodenHit.distance - 0.5f - Offset);

            GrndNrm2objRot = Quaternion.FromToRotation(Vector3.up, bodenHit.normal);
            transform.rotation = GrndNrm2objRot;
        }
        transform.Rotate(0, Random.Range(0, 360),0);

        anim = GetComponent<Animator>();
        animspeed = anim.speed;

        // Update casts from rayLength above the pivot instead of 0.5, so the 0.5 is added here.
        // With the default rayLength of 0.5 the creature rests at the same height Start gave it.
        Offset += 0.5f;
        StartCoroutine(stopSpider());
        InvokeRepeating("checkOutsideMap", 60, 60);
    }

    void Update()
    {
        Vector3 pos = transform.position;
        Debug.DrawRay(pos + transform.up * rayLength, -transform.up, color);

        RaycastHit hit;
        // While stopped, the else branch runs, so a paused creature is unparented and drawn red.
        if (Physics.Raycast(pos + transform.up * rayLength, -transform.up, out hit, 1) && !spiderStopped)
        {
            
            color = Color.green;
            Debug.DrawRay(hit.point, hit.normal, Color.cyan);

            // Height is eased toward the target a fraction per frame rather than set, which
            // smooths steps in the surface.
            transform.position = Vector3.Slerp(pos, pos - transform.up * (hit.distance - Offset), Time.deltaTime * HoehenAnpassungSpeed);

            // Speed is baseSpeed*tempoFaktor/6 units per second. tempoFaktor is 0 while stopped;
            // baseSpeed 1 with tempoFaktor 1.2 gives 0.2 units/s.
            transform.Translate(0, 0, baseSpeed * tempoFaktor * (Time.deltaTime / 6));

            // Parenting to the surface hit makes the creature move along with that object.
            transform.parent = hit.collider.gameObject.transform;

            GrndNrm2objRot = Quaternion.FromToRotation(Vector3.up, hit.normal);
            transform.rotation = Quaternion.Slerp(transform.rotation, GrndNrm2objRot, Time.deltaTime * steeringSpeed);
        }
        else
        {
            transform.parent = null;
            color = Color.red;
        }
    }

    /// <summary>
    /// Draws the same random turn rate and speed as the moving branch of stopSpider and scales the
    /// animation by the speed.
    /// </summary>
    private void newRand()
    {
        drehRate = Random.Range(-10f, 10f);
        tempoFaktor = Random.Range(0.8f, 2.7f);
        anim.speed = animspeed * tempoFaktor;
    }

    /// <summary>
    /// Alternates stopped and moving every 3 to 11 s. Moving draws tempoFaktor in 0.8..2.7 and
    /// scales the animation speed by it.
    /// </summary>
    IEnumerator stopSpider()
    {
        // The flag is read before it is flipped, so a stopped creature starts moving here and a
        // moving one stops.
        if (spiderStopped)
        {
            drehRate = Random.Range(-10f, 10f);
            tempoFaktor = Random.Range(0.8f, 2.7f);
            anim.speed = animspeed * tempoFaktor;
        }
        else
        {
            anim.speed = 0f;
            tempoFaktor = 0f;
            drehRate = 0f;
        }
            spiderStopped = !spiderStopped;
        yield return new WaitForSeconds(Random.Range(3, 12));
        StartCoroutine(stopSpider());
    }

    /// <summary>
    /// Runs every 60 s, starting 60 s after Start. Leaving the range on any one axis (x 42..126, y
    /// -50..50, z 60..180) destroys the creature.
    /// </summary>
    private void checkOutsideMap()
    {
        Vector3 pos = transform.position;
        if (pos.x < 42 || pos.x > 126)
        {
            Destroy(gameObject);
        }
        if (pos.y < -50 || pos.y > 50)
        {
            Destroy(gameObject);
        }
        if (pos.z < 60 || pos.z > 180)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// On the first call it records the current position as the edge point. Each later call moves
    /// the creature back along its path and plays the animation in reverse. Once it is more than
    /// 0.3 from that point, drehum and booli are cleared.
    /// </summary>
    private void umdrehen()
    {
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

            // drehWinkel grows by drehRate per second and is applied on top of the stored ground
            // rotation.
            GrndNrm2objRot *= Quaternion.Euler(0, drehWinkel, 0);

            drehWinkel += Time.deltaTime * drehRate;
        }

        if(Vector3.Distance(transform.position, abgrundpos) > 0.3f)
        {
            drehum = false;
            booli = false;
        }
        
    }

    void Invokeme(int f)
    {
        if(f == 1)
        {
            drehum = false;
        }
    }

    private void OnDestroy()
    {
        // The roll-up animation gets one second before the animator is removed.
        anim.SetBool("Einrollen", true);
        Destroy(anim, 1);
    }

}
