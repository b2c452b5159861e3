/*
 * Door that swings between its start rotation and that rotation turned by Oeffnungswinkel, with
 * locking driven by the player's held item. toggleDoor is the entry point. On a locked door it
 * tries the matching key, held or in the inventory, or a Dietrich. On an unlocked door a held key
 * or Dietrich relocks it, and otherwise the door opens or closes. Motion runs in a moveDoor
 * coroutine that restarts itself each frame. A failed attempt rattles the door briefly through an
 * added Pendelrotation and untags it until reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(SaveMyTransform))]
public class Tuer : MonoBehaviour
{
    GameController gc;
    /// <summary>
    /// Holds the original Aktion hint text, cached in Start so the " [locked]" suffix can be
    /// dropped again on unlock.
    /// </summary>
    private string Hinweistext = "";

    public bool locked = false;
    public string passenderSchlüssel = "";

    public bool offen;
    public bool startActivate;
    bool initialOffen;
    public Quaternion initialrot;
    Quaternion openDoorRot;
    Quaternion zielRot;
    float startTime;

    public Vector3 Oeffnungswinkel = new Vector3(0, 90, 0);
    public float ruettelOeffnungswinkel = 2.0f;
    public float timeTakenDuringLerp = 50;

    public AudioClip clip;
    public AudioClip locksound, endanschlag, tuerGesperrt;
    AudioSource audio;

    private Aktion aktion;

    public UnityEvent beginOpenClose;

    void Awake()
    {
        // Caching in Awake captures the rotation before any Start runs, including the
        // startActivate toggle below.
        initialrot = transform.rotation;
    }

    void Start()
    {
        gc = GameController.Instance;

        openDoorRot = initialrot * Quaternion.Euler(Oeffnungswinkel);
        // The loaded offen value is kept so the end of a movement can set offen relative to it.
        initialOffen = offen;

        aktion = GetComponent<Aktion>();
        if (aktion)
            Hinweistext = aktion.hinweistext;

        if (locked)
        {
            aktion.hinweistext += " [locked]";
        }

        audio = GetComponent<AudioSource>();
        audio.clip = clip;
        audio.spatialBlend = 1;//fully 3D
        if (startActivate)
        {
            toggleDoor();
        }
    }

    public void toggleDoor()
    {
        //start gesperrt
        if (locked)
        {
            // A key name of "" never matches here. For doors with a key, owning it in the
            // inventory is enough.
            if (passenderSchlüssel != "" && (gc.inventar.InvExists(passenderSchlüssel) || gc.playerScript.useItem == passenderSchlüssel))
            {
                gc.hinweis1.Add(aktion.hinweistext + " aufgeschlossen mit " + passenderSchlüssel, "", 2, 0);
                audio.PlayOneShot(locksound);
                locked = false;
            }
            // A Dietrich unlocks only doors that need no key. On a keyed door it only shows a
            // message.
            if (gc.playerScript.useItem == "Dietrich" && passenderSchlüssel == "")
            {
                gc.hinweis1.Add(aktion.hinweistext + " aufgeknackt", "", 2, 0);
                audio.PlayOneShot(locksound);
                locked = false;
            }
            if (gc.playerScript.useItem == "Dietrich" && passenderSchlüssel != "")
            {
                gc.hinweis1.Add("Dieses Schloss kann nicht geknackt werden", "", 2, 0);
                audio.PlayOneShot(locksound);
            }

            // Still being locked after these checks means the attempt failed, so the door rattles.
            if (locked == false)
            {
                aktion.hinweistext = Hinweistext;

            }
            else
            {
                gesperrt();
            }

            // The held item is cleared whether or not the attempt worked.
            gc.playerScript.useItem = "";
            gc.hinweisUse.Add("", "", 2, 0);

        }
        //Tür ist nicht gesperrt
        else
        {
            // A keyless door is relocked by a Dietrich, and a keyed door only by its key as the
            // held item. Owning the key only in the inventory opens the door instead. An open door
            // is closed first, before locked is set, so openClose does not refuse.
            if (gc.playerScript.useItem == "Dietrich" && passenderSchlüssel == "")
            {
                if (offen)
                    openClose();
                gc.playerScript.useItem = null;
                gc.hinweisUse.Add("", "", 2, 0);
                locked = true;
                audio.PlayOneShot(locksound);
                gc.hinweis1.Add(aktion.hinweistext + " abgeschlossen", "", 2, 0);
                aktion.hinweistext = aktion.hinweistext + " [locked]";
            }
            else if (gc.playerScript.useItem == passenderSchlüssel && passenderSchlüssel != "")
            {
                if (offen)
                    openClose();
                gc.playerScript.useItem = null;
                gc.hinweisUse.Add("", "", 2, 0);
                locked = true;
                audio.PlayOneShot(locksound);
                gc.hinweis1.Add(aktion.hinweistext + " abgeschlossen", "", 2, 0);
                aktion.hinweistext = aktion.hinweistext + " [locked]";

            }
            else
            {
                openClose();
            }
        }
    }

    private void openClose()
    {
        if (locked)
        {
            gesperrt();
            return;
        }

        // zielRot starts as the default quaternion, which never equals openDoorRot. The first call
        // therefore targets the open rotation, and each later call reverses the target.
        if (zielRot == openDoorRot)
        {
            zielRot = initialrot;
        }
        else zielRot = openDoorRot;

        startTime = Time.time;

        audio.volume = 1;
        audio.Play();
        // Stopping running coroutines lets a reversal mid-swing take over from the current
        // rotation.
        StopAllCoroutines();
        StartCoroutine(moveDoor());
        beginOpenClose.Invoke();
    }

    IEnumerator moveDoor()
    {
        // t grows with time since the start, so with 50 it is 0.02 after one second. Because each
        // step slerps from the current rotation, the door moves fast at first and eases in.
        float t = ((Time.time - startTime) / timeTakenDuringLerp) * Time.timeScale; //calculate the percentage of animation
        transform.rotation = Quaternion.Slerp(transform.rotation, zielRot, t); //interpolate the 2 rotations

        yield return null;
        // Within 35 degrees, a volumeDown step starts each frame and lowers the volume by
        // deltaTime/7.
        if (Quaternion.Angle(transform.rotation, zielRot) < 35)
        {
            StartCoroutine(volumeDown());
        }
        if (Quaternion.Angle(transform.rotation, zielRot) < 0.5f)
        {
            StopAllCoroutines();
            audio.Stop();
            // Reaching the start rotation restores the loaded offen value, and reaching the open
            // rotation inverts it.
            if (zielRot == initialrot)
            {
                offen = initialOffen;
            }
            else
            {
                offen = !initialOffen;
            }
            transform.rotation = zielRot;
            audio.volume = 1f;
            
            // The end-stop sound plays only on closing, at 0.4 volume.
            if (zielRot != openDoorRot)//Öffnen ist mit endanschlag insgesamt zu laut
                audio.PlayOneShot(endanschlag, 0.4f);
        }
        else
        {
            StartCoroutine(moveDoor());
        }
    }

    IEnumerator volumeDown()
    {
        audio.volume -= Time.deltaTime / 7;
        yield return null;
    }

    public void removeKey()
    {
        // With no key, a Dietrich can unlock and lock this door.
        passenderSchlüssel = "";
    }

    public void unlockDoor()
    {
        locked = false;
        audio.PlayOneShot(locksound);
        aktion.hinweistext = Hinweistext;
    }

    void gesperrt()
    {
        this.tag = "Untagged";
        audio.PlayOneShot(tuerGesperrt);
        Pendelrotation rüttel = this.gameObject.AddComponent<Pendelrotation>();

        float x = 0;
        float y = 0;
        float z = 0;
        // The rattle uses ruettelOeffnungswinkel on the axis where Oeffnungswinkel is strictly
        // largest. For example, (0, 90, 0) gives (0, 2, 0), and a tie leaves every axis at zero.
        if (Oeffnungswinkel.x > Oeffnungswinkel.y && Oeffnungswinkel.x > Oeffnungswinkel.z)
        {
            x = ruettelOeffnungswinkel;
        }
        if (Oeffnungswinkel.y > Oeffnungswinkel.x && Oeffnungswinkel.y > Oeffnungswinkel.z)
        {
            y = ruettelOeffnungswinkel;
        }
        if (Oeffnungswinkel.z > Oeffnungswinkel.x && Oeffnungswinkel.z > Oeffnungswinkel.y)
        {
            z = ruettelOeffnungswinkel;
        }

        rüttel.Rotationswinkel = new Vector3(x, y, z);
        rüttel.timeTakenDuringLerp = 0.2f;
        Destroy(rüttel, 0.6f);
        // The rattle component goes after 0.6 seconds. After 1 second, reset restores the tag and
        // snaps the door to its start rotation.
        Invoke("reset", 1);
    }

    void reset()
    {
        this.tag = "actionable";
        transform.rotation = initialrot;
    }
}
