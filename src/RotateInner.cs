/*
 * Turns a sun disk about 45° per activation. While the object named FPSController stays in the
 * trigger, a hint appears and Fire1 starts a turn. rot then keeps the disk turning at 40° per
 * second, with its AudioSource playing, until ende passes 44.6.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateInner : MonoBehaviour
{
    public float ende;
    public bool rot;
    public bool ap;
    public bool rot_enabled;
    Text instructions;
    public GameObject Hinweise;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "FPSController")
        {
            instructions.text = "Rotate sun disk (x)";
            rot_enabled = true;

        }

    }
    private void OnTriggerExit(Collider other)
    {
        // Any collider that leaves clears the hint and turns off the input.
        Hinweise.GetComponent<Text>().text = "";
        rot_enabled = false;
    }
    // Use this for initialization
    void Start()
    {
        instructions = Hinweise.GetComponent<Text>();
    }



    // Update is called once per frame
    void Update()
    { //rotate
        if (Input.GetButton("Fire1") || rot)
        {
            if (rot_enabled || rot)
            {
                AudioSource audio = GetComponent<AudioSource>();
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
                ende += Time.deltaTime * 40;
                rot = true;
                transform.Rotate(0, 0, Time.deltaTime * 40);
                // ende counts the degrees turned; at 40° per second it passes 44.6 after about 1.1
                // s and resets for the next turn.
                if (ende > 44.6f)
                {
                    ende = 0;
                    rot = false;
                }
            }
        }
    }
}
