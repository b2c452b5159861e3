/*
 * Checks a four-press code entered on nine child buttons. Each press is stored in order. On the
 * fourth, the buttons are untagged, the error effects are cleared and a reset is scheduled for 1.2
 * seconds later, then the sequence is compared. A correct code fires RichtigerCode, grants 25
 * experience, removes the holding pin and puts the player in front of it with movement locked for
 * a second. It also starts the intro camera and sound and sets mission 1. A wrong code shows both
 * error particle systems.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckTastenEingaben : MonoBehaviour
{
    GameController gc;
    string[] taste = new string[4];
    int n = 0;
    GameObject Player;
    public GameObject EinspielKamera;
    public GameObject haltestift;
    public ParticleSystem falscherCode1;
    public ParticleSystem falscherCode2;
    AudioSource audio;
    public AudioClip falltueropensound;

    public UnityEngine.Events.UnityEvent RichtigerCode;


    // Use this for initialization
    void Start()
    {
        gc = GameController.Instance;
        Player = gc.player;
        audio = GetComponent<AudioSource>();

    }

    public void TastenDruck(string Taste)
    {
        // n returns to 0 on the fourth press, so indexes stay within the four slots.
        taste[n] = Taste;
        n++;
        if (n == 4)
        {
            falscherCode1.gameObject.SetActive(false);
            falscherCode2.gameObject.SetActive(false);
            Invoke("ResetTasten", 1.2f);
            for (int i = 0; i < 9; i++)
            {
                // Assumes at least nine children, the buttons at indexes 0 to 8.
                transform.GetChild(i).tag = "Untagged";
            }
            n = 0;
            if (taste[0] == "T9" && taste[1] == "T4" && taste[2] == "T5" && taste[3] == "T9")
            {
                RichtigerCode.Invoke();
                gc.GiveEP(25);
                Destroy(haltestift);
                // haltestift can still be read here because Destroy takes effect at the end of the
                // frame. The player lands one unit against its forward direction.
                Player.transform.position = haltestift.transform.position - haltestift.transform.forward;
                gc.fps.lockMovement = true;
                Invoke("unlockPlayerMovement", 1f);
                EinspielKamera.SetActive(true);
                audio.PlayOneShot(falltueropensound);
                gc.aktiveMission = 1;
            }
            else
            {
                falscherCode1.gameObject.SetActive(true);
                falscherCode2.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Resets each of the nine buttons through moveButton; setting n here repeats the earlier
    /// reset.
    /// </summary>
    void ResetTasten()
    {
        n = 0;
        for (int i = 0; i < 9; i++)
        {
            transform.GetChild(i).GetComponent<moveButton>().reset();
        }
    }

    void unlockPlayerMovement()
    {
        gc.fps.lockMovement = false;
    }
}
