using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Schusswaffe : MonoBehaviour
{
    private GameController gc;
    private Canvas1 canvas1;

    public string waffenName;
    public float schaden;
    public float reichweite;
    public float nachladezeit;

    public bool weaponInactive;
    public GameObject bullet;
    private PlayerFPSController fps;

    public ParticleSystem muendungsfeuer;
    public ParticleSystem AufschlagsRauch;
    public ParticleSystem NurRauchParticle;

    private AudioSource audio;
    public AudioClip schuss;
    public AudioClip[] emptyGun;
    public AudioClip[] Nachladen;

    public int schüsse;
    public Animator anim;

    private npcText NpcText;
    private ZielfadenkreuzNPC zielfadenkreuzNPC;

    public bool schuessmoeglich = true;

    void Start()
    {
        gc = GameController.Instance;
        audio = GetComponent<AudioSource>();
        canvas1 = gc.canvas1;
        fps = gc.fps;
        NpcText = canvas1.npcText.GetComponent<npcText>();
        zielfadenkreuzNPC = canvas1.zielfadenkreuzNPC.GetComponent<ZielfadenkreuzNPC>();
    }

    Ray myRay;
    void Update()
    {
        myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
        RaycastHit hit;

        if (Physics.Raycast(myRay, out hit, reichweite) && hit.collider.gameObject.layer == 18)
        {
            ShootableObject target = hit.collider.GetComponent<ShootableObject>();
            if (target.NPC)
            {
                NPC1 n = target.npc1;
                if (n && Time.timeScale == 1)
                {
                    NpcText.Add(n.NPCname, n.feindlich, n.TP, n.HP);
                }
            }

            if (target.gameObject.transform.root.GetComponent<Sandläufer>())
            {
                Sandläufer s = target.gameObject.transform.root.GetComponent<Sandläufer>();
                NpcText.Add("Sandläufer", s.feindlich, s.TP, s.HP);
            }

            if (!zielfadenkreuzNPC.visible && target.showZielfadenkreuz)
            {
                zielfadenkreuzNPC.Show();
            }
        }
        else
        {
            if (zielfadenkreuzNPC.visible)
            {
                zielfadenkreuzNPC.Hide();
            }
        }
    }

    public void angreifen()
    {
        if (!weaponInactive && schuessmoeglich)
        {
            schüsse--;
            if (schüsse < 0)
            {
                schüsse = 0;
                int rest = gc.inventar.howMany("9 mm");
                if (rest > 0)
                {
                    if (rest > 17)
                    {
                        gc.inventar.Remove("9 mm", 18);
                        schüsse = 17;
                    }
                    else
                    {
                        gc.inventar.Remove("9 mm", rest);
                        schüsse = rest - 1;
                    }
                }
                else
                {
                    gc.playSound(emptyGun[UnityEngine.Random.Range(0, emptyGun.Length)]);
                    return;
                }
            }
            gc.canvas1.weaponUI.GetComponentInChildren<Text>().text = schüsse.ToString();

            anim.SetBool("revolverInactive", false);
            if (fps.speed > 0f)
            {
                anim.SetBool("Gehen", true);
                anim.speed = fps.speed / fps.moveSpeed;
            }
            else
            {
                anim.SetBool("Gehen", false);
                anim.speed = 1f;
            }
            Instantiate(muendungsfeuer, gameObject.transform.GetChild(5));

            audio.PlayOneShot(schuss);

            anim.speed = 1f;
            anim.SetBool("Schiessen", true);
            schuessmoeglich = false;
            Invoke("WaffeBereit", 0.3f);

            myRay = Camera.main.ViewportPointToRay(new Vector2(UnityEngine.Random.Range(0.49f, 0.51f), UnityEngine.Random.Range(0.49f, 0.51f)));
            RaycastHit hit;
            if (Physics.Raycast(myRay, out hit, reichweite))
            {
                StartCoroutine(addDamage(hit));
            }
        }
        else
        {
            anim.speed = 1f;
        }
    }

    private IEnumerator addDamage(RaycastHit hit)
    {
        if (hit.collider.gameObject.layer == 18)
        {
            Hit h = new Hit(schaden * (reichweite - hit.distance)/reichweite, gc.player, hit, myRay);
            hit.collider.GetComponent<ShootableObject>().hitShootable(h);
        }
        else
        {
            Quaternion normalAsQuaternion = Quaternion.FromToRotation(Vector3.up, hit.normal);
            Rigidbody rb = hit.collider.GetComponent<Rigidbody>();
            if (rb && !rb.isKinematic)
            {
                rb.AddForce(myRay.direction * 250);
                Instantiate(NurRauchParticle, hit.point, normalAsQuaternion, hit.collider.transform);
            }
            else
            {
                Instantiate(AufschlagsRauch, hit.point, normalAsQuaternion, hit.collider.transform);
            }
        }

        if (hit.collider.name == "Hauptzahnrad")
        {
            hit.collider.gameObject.transform.parent.GetComponent<TechnikBox>().destroy = true;
        }

        yield return null;
    }

    private void WaffeBereit()
    {
        schuessmoeglich = true;
    }
}
