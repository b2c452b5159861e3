/*
 * Controls an end boss that stays dormant until Erwachen wakes it. Waking removes its interaction
 * component and collider, plays the unmask animation, starts particles at 1.7 s and starts walking
 * at 6 s. Walk turns on head tracking, Skarabeus1 navigation and the lights, marks its indicator,
 * and starts a half-second distance check and a random growl loop. A player-death event stops the
 * attack, and OnDestroy removes both the indicator and the event handler.
 */
using System.Collections;
using UnityEngine;

public class Endgegner : MonoBehaviour
{
    GameController gc = GameController.Instance;
    public float nearAttackDist;
    public Animator anim;
    public Kopfdrehung kopfdrehung;
    public Light[] lights;
    public GameObject disableLight;
    GameObject anzeiger;
    public ParticleSystem particle;
    public AudioClip[] wendigoSounds;
    AudioSource audio;
    Transform playerTR;
    Skarabeus1 skarabeus;
    bool attack;

    void Start()
    {
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);
        audio = GetComponent<AudioSource>();
        skarabeus = GetComponent<Skarabeus1>();
        playerTR = gc.player.transform;
        Health.PlayerDied += PlayerDied;
    }

    public void Erwachen()
    {
        tag = "Untagged";
        Destroy(GetComponent<Aktion>());
        audio.PlayDelayed(3.2f);
        anim.SetBool("Entlarve", true);
        Invoke("ErwachenB", 1.7f);
        Invoke("Walk", 6);
        Destroy(GetComponent<SphereCollider>());
    }

    void ErwachenB()
    {
        particle.Play();
    }

    void Walk()
    {
        anim.SetBool("Walk", true);
        kopfdrehung.enabled = true;
        skarabeus.enabled = true;
        Destroy(disableLight);
        foreach (Light L in lights)
        {
            L.enabled = true;
        }
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, true);
        StartCoroutine(distance());
        Invoke("playWendigoSound", 3);
    }

    IEnumerator distance()
    {
        float dist = Vector3.Distance(transform.position, playerTR.position);
        // The 0.4 gap gives hysteresis. With nearAttackDist 2 an attack starts below 2 and ends
        // only above 2.4, and between the two the current state holds.
        if (dist < nearAttackDist)
        {
            anim.SetBool("Attack", true);
            skarabeus.nav(true);
            // Attack restarts itself while attack holds, so only a new attack starts it.
            if (!attack)
            {
                attack = true;
                StartCoroutine(Attack());
            }
        }
        else if (dist > nearAttackDist + 0.4f)
        {
            anim.SetBool("Attack", false);
            skarabeus.nav(false);
            attack = false;
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(distance());
    }

    IEnumerator Attack()
    {
        Vector3 zumSpieler = gc.player.transform.position - transform.position;
        // Y is zeroed so the boss turns only about the vertical axis.
        zumSpieler.y = 0;
        // At 60 fps each frame turns it about 8% of the remaining angle toward the player.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(zumSpieler), 5 * Time.deltaTime);
        yield return null;
        if (attack)
        {
            StartCoroutine(Attack());
        }
    }

    void playWendigoSound()
    {
        audio.PlayOneShot(wendigoSounds[Random.Range(0, wendigoSounds.Length)]);
        // The integer Random.Range gives the next growl 12..74 s later.
        Invoke("playWendigoSound", Random.Range(12, 75));
    }

    void PlayerDied(Health health)
    {
        // The handler is tied to an event on Health that every Endgegner subscribes to, so an
        // inactive boss ignores the player's death.
        if (gameObject.activeSelf)
        {
            attack = false;
            anim.SetBool("Attack", false);
            skarabeus.nav(false);
            print("Player died");
        }
    }

    private void OnDestroy()
    {
        Destroy(anzeiger);
        Health.PlayerDied -= PlayerDied;
    }
}
