/*
 * Runs a string-keyed state machine: idle, verfolgung, belagerung, farAttack and angriff.
 * setZustand starts 2 s after Start and restarts itself every setStatusIntervall; it measures
 * player distance and line of sight and picks the state. Update acts on the state each frame and
 * uses zustandChanged to run one-time entry steps. AddDamage lowers HP and sets dead, and the next
 * Update plays out the death once. Start scales stats by difficulty and creates a screen
 * indicator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;

public class NPC1 : MonoBehaviour {
    private GameController gc;
    [Header("Base Settings")]
    public string NPCname;
    public int PainLimit = 20;
    public int EP =10;
    public float TP;
    public float HP;
    public bool feindlich;
    public bool farAttackPossible;
    public bool dead;
    public float setStatusIntervall = 0.5f;
    public float walkSpeed;
    public float runSpeed;
    public int Wahrnehmung;
    public float nearAttackDistance;
    public ParticleSystem impact;
    public ParticleSystem staub;

    [Header("Other settings")]
    public GameObject FarWeapon;

    [Header("Other settings")]
    public GameObject LOD1;
    private float timer;
    private float PlayerDistance;
    private bool zustandChanged;
    private Transform player;
    private ParticleSystem.EmissionModule staubEmission;
    private float initialStaubRate;

    [Header("Read only")]
    public string zustand = "idle";
    public string oldZustand = "";
    public Animator anim;
    public NavMeshAgent agent;
    public AudioSource audio;
    public getUndergroundInfo bodyRot2Ugr;
    public GameObject StatusZustand;
    public GameObject hasPath;
    public GameObject PathPending;
    private GameObject TmpAgentDest;
    public UnityEvent farAttack;
    public UnityEvent Dead;
    private GameObject anzeiger;
    public GameObject delme;
    private float animspeed;
    private float wartezeit;
    public AudioClip[] clips;
    private Vector3 targetDirection;//nur für Rotation

    void Start()
    {
        gc = GameController.Instance;
        Invoke("Set", 2);
        TmpAgentDest = new GameObject(gameObject.name + "TempTarget");
        // Static event, so the handler is removed again in OnDestroy.
        Health.PlayerDied += PlayerDied;
        player = gc.player.transform;
        animspeed = anim.speed;
        // Int overload, so the first idle wait is 0 to 3.
        wartezeit = Random.Range(0, 4);
        //Schwierigkeitsgrad Änderung
        if (HP == 0)
            HP = TP - Random.Range(0, 10);
        // Level 0 cuts HP, TP and EP by a third and runSpeed by a fifth; level 2 adds the same. EP
        // is an int, so 10 becomes 10 - 3 = 7 on level 0, while a TP of 30 becomes 20.
        if (gc.gameLevel == 0) {
            HP = HP - (HP / 3);
            TP = TP - (TP / 3);
            EP = EP - (EP / 3);
            runSpeed = runSpeed - (runSpeed / 5);
        }
        if (gc.gameLevel == 2) {
            HP = HP + (HP / 3);
            TP = TP + (TP / 3);
            EP = EP + (EP / 3);
            runSpeed = runSpeed + (runSpeed / 5);
        }
        if (staub) {
            staubEmission = staub.emission;
            initialStaubRate = staubEmission.rateOverTime.constant;
            ParticleSystem.ForceOverLifetimeModule fol = staub.forceOverLifetime;
            // Outside the "Außenszene" map the dust gets no force over lifetime and half its base
            // rate.
            if (gc.load.currentMapname != "Außenszene") {
                fol.enabled = false;
                initialStaubRate /= 2;
            }
        }
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, feindlich);
    }//Start beendet
    void Update()
    {
        if (StatusZustand)
        {
            StatusZustand.GetComponent<TextMesh>().text = zustand;
        }
        if (hasPath)
        {
            hasPath.GetComponent<TextMesh>().text = "hasPath: " + agent.hasPath.ToString();
        }
        if (PathPending)
        {
            PathPending.GetComponent<TextMesh>().text = "Path.Status: " + agent.path.status.ToString();
        }
        if (zustand == "idle")
        {
            if (zustandChanged)
            {
                audio.Stop();
                resAnim();
                staubEmission.rateOverTime = initialStaubRate;
                zustandChanged = false;
            }
            // timer grows by setStatusIntervall in setZustand. Toggles between wandering and
            // resting when the wait runs out or, unless resting, the target is reached.
            if (timer > wartezeit || (!anim.GetBool("warten") && Vector3.Distance(transform.position, agent.destination) < 0.5f))
            {
                timer = 0;
                wartezeit = Random.Range(4f, 15f);
                // Alternates: when not walking a walk starts, and when walking a rest starts with
                // warten set.
                if (!anim.GetBool("walk"))//soll gehen
                {
                    if (NPCname== "Basilisk")
                    {
                        transform.GetChild(3).GetComponent<TextMesh>().text = zustand+" | Gehend";
                    }
                    agent.isStopped = false;
                    resAnim();
                    anim.SetBool("walk", true);
                    audio.Play();
                    bodyRot2Ugr.enabled = true;
                    // Int overloads exclude the upper bound, giving an x offset of -15 to 14 and a
                    // z offset of -9 to 12.
                    agent.destination = transform.position + new Vector3(Random.Range(-15, 15), 0, Random.Range(-9, 13));
                    if (delme != null)
                    {
                        delme.transform.position = agent.destination;
                    }
                    // One factor scales both agent and animation speed, keeping them in
                    // proportion: with walkSpeed 2 and factor 1.5 the agent moves at 3 and the
                    // animation plays at 1.5.
                    float randomspeed = Random.Range(0.6f, 2.3f);
                    agent.speed = walkSpeed * randomspeed;
                    anim.speed = randomspeed;
                    staub.Play();
                }//soll gehen
                else//soll schlafen
                {
                    if (NPCname== "Basilisk")
                    {
                        transform.GetChild(3).GetComponent<TextMesh>().text = zustand+" | Stehen";
                    }
                    bodyRot2Ugr.enabled = false;
                    agent.isStopped = true;
                    resAnim();
                    anim.SetBool("walk", false);
                    // With warten set, the arrival test above no longer applies, so only the timer
                    // ends the rest.
                    anim.SetBool("warten", true);
                    audio.Stop();
                    bodyRot2Ugr.enabled = false;
                    staub.Stop();
                }//soll schlafen
            }
        }

        //feindliche Animationssteuerung:
        if (feindlich && !dead)
        {
            if (zustand == "verfolgung")
            {
                if (zustandChanged) //nur einmal beim wechsel
                {
                    if (NPCname== "Basilisk")
                    {
                        transform.GetChild(3).GetComponent<TextMesh>().text = zustand+" | Gehend";
                    }
                    resAnim();
                    anim.SetBool("walk", true);
                    // Runs at three times the speed the animator had at Start.
                    anim.speed = animspeed*3;
                    bodyRot2Ugr.enabled = true;
                    agent.isStopped = false;
                    agent.speed = runSpeed;
                    staub.Play();
                    staubEmission.rateOverTime = initialStaubRate * 2;
                    zustandChanged=false;
                    // oldZustand still holds last frame's state, since Update writes it only at
                    // its end, so resuming a chase after an attack plays no sound.
                    if(oldZustand!="angriff") {
                        gc.playSound(0,0.4f);
                    }
                }
                //immer auszuführen:
                agent.SetDestination(player.position);
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
            }
            if (zustand == "belagerung")
            {
                // The walk animation follows whether the agent has a path to the random point.
                if (!agent.hasPath)
                {
                    resAnim();
                    anim.SetBool("walk", false);
                }
                else
                {
                    anim.SetBool("walk", true);
                }
                if (zustandChanged)
                {
                    agent.isStopped = false;
                    // Picks a point -10 to 9 units from the player on x and z.
                    agent.destination = (player.position + new Vector3(Random.Range(-10,10), 0, Random.Range(-10,10)));
                    if (delme != null)
                    {
                        delme.transform.position = agent.destination;
                    }
                    zustandChanged=false;
                }
                timer += Time.deltaTime;
                // timer grows here by frame time and also by setStatusIntervall in setZustand;
                // past 10, or within 2 units, the NPC goes back to chasing.
                if (timer > 10 || Vector3.Distance(transform.position, agent.destination) < 2) {
                    timer = 0;
                    zustand = "verfolgung";
                    zustandChanged = true;
                    resAnim();
                    anim.SetBool("warten",true); 
                }
            }
            if (zustand == "farAttack")
            {
                farAttack.Invoke();
                // The event fires every frame in this state, while the body turns toward the
                // player by a 5 × deltaTime fraction.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), 5 * Time.deltaTime);
            }
            if (zustand == "angriff")
            {
                targetDirection = player.transform.position - transform.position;
                // Flattening the direction keeps the turn to yaw only.
                targetDirection.y = 0;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetDirection), 5 * Time.deltaTime);
                if (zustandChanged)
                {
                    staub.Stop();
                    resAnim();
                    anim.SetBool("attack", true);
                    anim.speed = 1;
                    agent.isStopped = true;
                    audio.Stop();
                    // Needs at least five clips; clips[4] repeats whenever the source falls
                    // silent.
                    audio.PlayOneShot(clips[4]);
                    bodyRot2Ugr.enabled = false;
                    zustandChanged = false;
                }

                if (!audio.isPlaying)
                {
                    audio.PlayOneShot(clips[4]);
                }
            }
        }
        if(dead) 
        {
            // Runs once, because the component disables itself at the end of this block.
            resAnim();
            agent.speed = agent.speed / 2;
            anim.SetBool("died", true);
            audio.PlayOneShot(clips[3]);
            Destroy(bodyRot2Ugr);
            StopAllCoroutines();
            // Staggered removal: agent after 0.4 s, audio after 2 s, animator after 4 s and dust
            // after 5 s, so the death animation and sound have time to play.
            Destroy(agent, 0.4f);
            Destroy(audio, 2f);
            Destroy(anim, 4f);
            staub.Stop();
            Destroy(staub, 5f);
            gameObject.tag = "DeadNPC";
            foreach (Transform child in transform)
            {
                child.gameObject.tag = "DeadNPC";
            }
            enabled = false;
            Destroy(anzeiger);
            
            gc.GiveEP(EP);
            Dead.Invoke();
        }
        // The next frame's verfolgung entry reads this to tell whether the chase follows an
        // attack.
        oldZustand = zustand;
    }//Update beendet
    public IEnumerator setZustand()
    {
        // For a non-hostile NPC the distance is not refreshed and keeps its last value.
        if(feindlich)
            PlayerDistance = Vector3.Distance(transform.position, player.position);
        timer += setStatusIntervall;
        // A chase whose path is still being computed switches to surrounding a random point near
        // the player.
        if(zustand=="verfolgung" && !agent.hasPath && agent.pathPending)
        {
            zustand = "belagerung";
            zustandChanged=true;
        }
        if(zustand != "belagerung") 
        {
            if (feindlich)
            {
                if(PlayerDistance < nearAttackDistance)
                {
                    zustand = "angriff";
                    yield return null;
                }
                // Between Wahrnehmung and twice Wahrnehmung the state is kept. With Wahrnehmung 20
                // and nearAttackDistance 3, a chasing NPC at 25 units keeps chasing, and at 41
                // units it goes idle.
                if(PlayerDistance > Wahrnehmung*2)
                {
                    zustand = "idle";
                    yield return null;
                }
                if (PlayerDistance < Wahrnehmung && PlayerDistance > nearAttackDistance)
                {
                    if (zustand == "angriff")
                    {
                        zustand = "verfolgung";
                        yield return null;
                    }
                    // The ray starts just above the pivot; a chase starts only if the first
                    // collider hit belongs to the player object.
                    Ray ray = new Ray(transform.position+new Vector3(0, 0.1f, 0), player.position - transform.position);
                    Debug.DrawRay(transform.position + new Vector3(0, 0.1f, 0), player.position - transform.position, Color.yellow);
                    if (Physics.Raycast(ray,out RaycastHit rayhit))
                    {
                        if(rayhit.collider.gameObject == player.gameObject)
                        {
                            zustand = "verfolgung";
                        }
                    }
                }
            }
            else
            {
                zustand = "idle";
            }
            yield return new WaitForSeconds(setStatusIntervall);
            // StartCoroutine runs the new pass up to its first yield before returning, so the
            // checks below see any state that pass just picked.
            StartCoroutine(setZustand());
        }
        else
        {
            // Surrounding skips the checks, but the loop goes on.
            yield return new WaitForSeconds(setStatusIntervall);
            StartCoroutine(setZustand());
        }
        // Beyond 250 units the whole object is destroyed.
        if(PlayerDistance > 250)
        {
            Destroy(gameObject);
        }
        // oldZustand was last written by Update, so a newly picked state differs from it and
        // raises zustandChanged for Update's entry blocks.
        if(oldZustand != zustand)
        {
            zustandChanged=true;
        }
        oldZustand = zustand;
    }//setZustand beendet

    /// <summary>
    /// Clears the four state bools; hurt is not among them.
    /// </summary>
    void resAnim()
    {
        anim.SetBool("warten", false);
        anim.SetBool("died", false);
        anim.SetBool("walk", false);
        anim.SetBool("attack", false);
    }//reset Animator beendet

    public void blow(Hit hit2)
    {
    }
    private void Set()
    {
        StartCoroutine(setZustand());
    }

    public void AddDamage(Hit hit, ParticleSystem ps=null)
    {
        HP = HP - hit.schaden;
        print("npc1: " + hit.shooter);
        // Only a hit from the player turns a neutral NPC hostile and re-initialises its indicator
        // as hostile.
        if(!feindlich && hit.shooter==gc.player) {
            feindlich=true;
            anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(transform, true);

        }
        // A surviving NPC switches to running at runSpeed with the fast walk animation.
        if (HP > 0)
        {
            anim.SetBool("walk", true);
            anim.speed = animspeed * 3;
            agent.isStopped = false;
            agent.speed = runSpeed;
            bodyRot2Ugr.enabled = true;
        }
        // Spawns an effect only for hits with raycast data (non-zero distance) and when impact is
        // set. It is aligned with the surface normal, and ps, when given, replaces impact.
        if (hit.rayHit.distance != 0 && impact)
        {
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, hit.rayHit.normal);
            if(ps)
            {
                Instantiate(ps, hit.rayHit.point, rotation);
            }
            else
            {
                Instantiate(impact, hit.rayHit.point, rotation);
            }
            
        }
        if (HP <= 0)
            dead = true;
        else if (hit.schaden > PainLimit) {
            audio.PlayOneShot(clips[Random.Range(0,clips.Length-1)]);
            anim.SetBool("hurt", true);
            agent.isStopped = true;
            Invoke("agentStart", 0.4f);
        }
    }//AddDamage
    void agentStart()
    {
        agent.isStopped = false;
    }
    void PlayerDied(Health health)
    {
        feindlich = false;
    }//PlayerDied beendet

    private void OnDestroy()
    {
        if(anzeiger)
        {
            Destroy(anzeiger);
        }
        Health.PlayerDied -= PlayerDied;
    }
}//NPC1.cs beendet.
