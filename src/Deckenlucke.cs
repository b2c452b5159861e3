/*
 * A ceiling hatch: Start makes Lucke its child so they move together, and openLucke plays a sound,
 * removes the tag and lets the hatch swing freely on its hinge.
 */
using UnityEngine;

public class Deckenlucke : MonoBehaviour
{
    public AudioClip openClip;

    private Rigidbody rb;

    public GameObject Lucke;

    private void Awake()
    {
        Lucke.isStatic = false; //GameObject should not be static
    }

    private void Start()
    {
        Lucke.transform.parent = gameObject.transform;
        rb = GetComponent<Rigidbody>();
    }

    public void openLucke()
    {
        GetComponent<AudioSource>().PlayOneShot(openClip);
        tag = "Untagged";
        rb.isKinematic = false;
        // The hinge and the Rigidbody stay for 45 seconds while the hatch swings, then they are
        // removed. The Aktion and this script are removed straight away.
        Destroy(GetComponent<HingeJoint>(), 45f);
        Destroy(rb, 45f);
        Destroy(GetComponent<Aktion>());
        Destroy(this);
    }
}
