/*
 * Deals damage on contact. Start scales the damage by game level. Trigger entries and collisions
 * then hurt the player through the health component or hit layer-18 objects through
 * ShootableObject, and play a random impact sound. If there are impact sounds but no AudioSource,
 * one is added two seconds after start.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SchlagSchaden : MonoBehaviour
{
    GameController gc;
    public int damage = 25;
    public float giftSchaden;
    private bool playAudio = true;
    AudioSource audio;
    public AudioClip[] Aufprallgeraeusche;
    public AudioMixerGroup audioMixerGroup;
    [Tooltip("Für Hit Klasse (wer greift an)")]
    public GameObject rootObjekt;
    public bool playOnce;
    

    void Start()
    {

        gc = GameController.Instance;

        if (gc.gameLevel == 0)
        {
            // Level 0 removes a quarter and level 2 adds one, using integer division: damage 25
            // becomes 19 or 31. giftSchaden is cut to an integer first, so 10.5 at level 0 becomes
            // 8.5.
            damage -= damage / 4;
            giftSchaden -= (int)giftSchaden / 4;
        }
        if (gc.gameLevel == 2)
        {
            damage += damage / 4;
            giftSchaden += (int)giftSchaden / 4;
        }


        if (Aufprallgeraeusche.Length != 0)
        {
            audio = GetComponent<AudioSource>();
            if (!audio)
            {
                Invoke("giveAudioComponentDelayed", 2);

            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == gc.player)
        {

            gc.health.AddDamage(damage, giftSchaden, rootObjekt);
        }
        else
        {
            if (other.gameObject.layer == 18)
            {
                Hit hit = new Hit(damage,rootObjekt);
                // A collider on layer 18 must carry ShootableObject.
                other.GetComponent<ShootableObject>().hitShootable(hit);
            }
        }
        if (playAudio && audio && Aufprallgeraeusche.Length != 0)
        {
            audio.PlayOneShot(Aufprallgeraeusche[Random.Range(0, Aufprallgeraeusche.Length)]);
            // With playOnce, only the first trigger hit plays a sound; the cleared playAudio also
            // keeps later collisions silent.
            if (playOnce)
            {
                playAudio = false;
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        float magnitude = collision.impulse.magnitude;
        if (collision.gameObject == gc.player)
        {
            gc.health.AddDamage(damage, giftSchaden,transform.root.gameObject);
        }
        else
        {
            if (collision.gameObject.layer == 18)
            {
                Hit hit = new Hit(damage,rootObjekt);
                collision.gameObject.GetComponent<ShootableObject>().hitShootable(hit);
            }
        }

        if (playAudio && audio && Aufprallgeraeusche.Length != 0 && !audio.isPlaying)
        {
            // The impact strength sets the volume scale, and no new sound starts while one is
            // playing.
            audio.PlayOneShot(Aufprallgeraeusche[Random.Range(0, Aufprallgeraeusche.Length)], magnitude);
        }


        
    }

    /// <summary>
    /// The added source is fully 3D, reaches 50 units and plays through audioMixerGroup.
    /// </summary>
    void giveAudioComponentDelayed() {
        audio = gameObject.AddComponent<AudioSource>();
        audio.spatialBlend = 1;
        audio.maxDistance = 50;
        audio.outputAudioMixerGroup = audioMixerGroup;
        audio.playOnAwake = false;
    }
}
