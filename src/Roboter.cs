/*
 * A powered robot wakes when toggled, lights up, chases the player on a NavMesh, swings at close
 * range and fires a cloned projectile from further away. setEnergiePresent must run first, or
 * ToggleRob only shows a no-energy hint. ToggleRob switches between awake and asleep, and
 * rotateXYZ.enabled serves as the awake flag. Waking schedules Erwacht after 6 s, which starts the
 * check loop; check may start attackPlayer, Fire spawns the shot, and NextWallCr re-arms it
 * through nextWallcruisher. Player death puts an awake robot to sleep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class Roboter : MonoBehaviour
{
    GameController gc;
    [HideInInspector]
    public Aktion aktion;
    public Animator anim;
    [HideInInspector]
    public Light[] lights;
    [HideInInspector]
    public LightSoftOn[] softLights;
    [HideInInspector]
    public RotateXYZ rotateXYZ;
    [HideInInspector]
    public SkinnedMeshRenderer skinnedMeshRend;
    [HideInInspector]
    public NavMeshAgent agent;
    public Transform target;
    /// <summary>
    /// True while a ranged shot may be started; it is cleared when a shot is aimed and set again by
    /// NextWallCr or on waking.
    /// </summary>
    bool nextWallcruisher = true;
    /// <summary>
    /// x is the lower and y the upper distance, both exclusive, for a ranged shot; with (5, 15) a
    /// distance of 10 fires, but 4 or 15 does not.
    /// </summary>
    public Vector2 farAttackRange;
    public GameObject wallCrusher;

    public AudioSource audio;
    [Header("Sounds")]
    public AudioClip activated;
    public AudioClip[] hieb;
    public AudioClip walk;

    Material[] materials;

    [Header("Automatisch zugewiesen")]
    GameObject player;
    [Header("Automatisch zugewiesen")]
    GameObject anzeiger;
    Transform playerTransform;

    /// <summary>
    /// Set only by setEnergiePresent and never cleared here.
    /// </summary>
    bool aktiviert;
    public UnityEvent hiebStart;

    void Start()
    {
        gc = GameController.Instance;
        player = gc.player;
        playerTransform = player.transform;
        // Each robot clones the shared NPC indicator under the same parent; it starts non-hostile
        // and Erwacht re-initializes it as hostile.
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);

        // On player death a powered robot that is awake goes to sleep.
        Health.PlayerDied += DeaktivateRob;
    }
    public void setEnergiePresent() { aktiviert = true; }

    void DeaktivateRob(Health health)
    {
        // Only an energized robot that is awake is toggled, so player death never wakes a sleeping
        // robot.
        if (aktiviert && rotateXYZ.enabled)
        {
            ToggleRob();
        }
    }

    public void ToggleRob()
    {
        print("ToggleRob");
        if (aktiviert)
        {
            if (!rotateXYZ.enabled)
            {
                anim.SetBool("erwachen", true);
                foreach (var light in lights)
                {
                    light.enabled = true;
                }
                foreach (var light in softLights)
                {
                    light.toggle();
                }
                rotateXYZ.enabled = true;
                // Renderer.materials returns per-renderer instances, so the emission change at
                // index 7 affects only this robot.
                materials = skinnedMeshRend.materials;
                materials[7].EnableKeyword("_EMISSION");
                audio.PlayOneShot(activated);
                aktion.hinweistext = "Roboter deaktivieren";
                // Movement starts 6 s later in Erwacht; going back to sleep first cancels it
                // through CancelInvoke.
                this.Invoke(nameof(Erwacht), 6f);
                nextWallcruisher = true;
            }
            else
            {
                anim.SetBool("Idle", true);
                foreach (var light in lights)
                {
                    light.enabled = false;
                }
                foreach (var light in softLights)
                {
                    light.toggle();
                }
                rotateXYZ.enabled = false;
                materials = skinnedMeshRend.materials;
                materials[7].DisableKeyword("_EMISSION");
                audio.PlayOneShot(activated);
                aktion.hinweistext = "Roboter aktivieren";
                // Cancels a pending Erwacht, Fire or NextWallCr and ends the check loop before the
                // agent is stopped and disabled.
                this.CancelInvoke();
                this.StopAllCoroutines();
                agent.isStopped = true;
                agent.enabled = false;
                audio.Stop();
            }
        }
        // Runs after the branch above in every call; with aktion.aktion set and no energy, it
        // shows a 2 s hint and plays sound 4.
        if (aktion.aktion && !aktiviert)
        {
            gc.hinweis1.Add("Roboter ohne Energie", "", 2f);
            gc.canvas1.playSound(4);
        }
    }

    void Erwacht()
    {
        anim.SetBool("walk", true);
        agent.isStopped = false;
        agent.enabled = true;
        audio.Play();
        // A zero first wait makes the first pursuit step run on the next frame; later steps use
        // the default 0.5 s.
        StartCoroutine(check(0));
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(transform, true);
    }

    /// <summary>
    /// One pursuit step that re-aims the agent at the player and then restarts itself, so it loops
    /// until StopAllCoroutines.
    /// </summary>
    IEnumerator check(float waittime = 0.5f)
    {
        yield return new WaitForSeconds(waittime);
        agent.SetDestination(playerTransform.position);
        float dist = Vector3.Distance(playerTransform.position, transform.position);

        // Within 2.6 units the robot swings, fires hiebStart and plays a random clip from hieb;
        // otherwise it walks and resumes the looping walk audio.
        if (dist < 2.6f)
        {
            hiebStart.Invoke();
            anim.SetBool("hieb", true);
            audio.PlayOneShot(hieb[Random.Range(0, hieb.Length)]);
        }
        else
        {
            anim.SetBool("walk", true);
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        // The ranged check runs regardless of the melee branch, and nextWallcruisher keeps it from
        // repeating until it is reset.
        if (dist > farAttackRange.x && dist < farAttackRange.y && nextWallcruisher)
        {
            StartCoroutine(attackPlayer());
        }
        StartCoroutine(check());
    }

    IEnumerator attackPlayer()
    {
        // Fires only when the player is within 11 degrees of the robot's forward direction;
        // otherwise nextWallcruisher stays true and the next step tries again.
        if (Vector3.Angle(transform.forward, playerTransform.position - transform.position) < 11)
        {
            anim.SetBool("walk", false);
            anim.SetBool("schiessen", true);
            audio.Stop();
            agent.isStopped = true;
            // The agent stays stopped until Fire runs 0.5 s later.
            Invoke(nameof(Fire), 0.5f);
            nextWallcruisher = false;
        }
        yield return new WaitForSeconds(0.5f);
    }

    void Fire()
    {
        GameObject newWallCr = Instantiate(wallCrusher, wallCrusher.transform.position, wallCrusher.transform.rotation);
        WallCruisher wallCruisherScript = newWallCr.GetComponent<WallCruisher>();
        // The projectile is aimed at the main camera, not at playerTransform.
        wallCruisherScript.target = Camera.main.transform;
        newWallCr.SetActive(true);
        newWallCr.name = "wallCrusher";
        nextWallcruisher = false;
        wallCruisherScript.enabled = true;
        // The next shot is allowed 6 s after this one, while movement resumes at once.
        this.Invoke(nameof(NextWallCr), 6f);
        agent.isStopped = false;
    }
    void NextWallCr()
    {
        nextWallcruisher = true;
    }
    void OnDestroy()
    {
        Destroy(anzeiger);
        Health.PlayerDied -= DeaktivateRob;
    }
}
