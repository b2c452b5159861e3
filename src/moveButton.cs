/*
 * Animates a push button. Move untags it, plays the parent's sound and starts coroutines that
 * slide it along local Z by one step per frame, then back. On return it snaps to initialposition,
 * becomes actionable again and reports its name to the parent's CheckTastenEingaben. reset
 * restores the tag and the color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moveButton : MonoBehaviour {

    public Vector3 initialposition;
    public bool pressed;
    public float betrag;
    public float speed;

    float z;
    Material myMaterial;
    Color initialColor;
    AudioSource audio;
    CheckTastenEingaben checkTastenEingaben;
    void Start () {

        initialposition = transform.position;

        // The press threshold in world Z, betrag beyond the starting Z.
        z = initialposition.z + betrag;


        myMaterial = GetComponent<Renderer>().material;
        audio = transform.parent.GetComponent<AudioSource>();

        initialColor = myMaterial.color;

        checkTastenEingaben = transform.parent.GetComponent<CheckTastenEingaben>();
    }
	

    public void Move()
    {
        tag = "Untagged";
        pressed = true;
        StartCoroutine(moveBtn());
       
       if(!audio.isPlaying)
        audio.Play();
    }


    public void reset()
    {
        tag = "actionable";
        pressed = false;
        myMaterial.SetColor("_Color", initialColor);
    }

    IEnumerator moveBtn()
    {
        transform.Translate(0, 0, Time.deltaTime * speed);

        yield return null;

        if (transform.position.z < z)
        {
            // Color components of 3 exceed 1, which gives an overbright tint while pressed.
            myMaterial.SetColor("_Color", new Color(3,3,3));
            StartCoroutine(moveBackBtn());
        }
        else
        {
            StartCoroutine(moveBtn());
        }
    }

    IEnumerator moveBackBtn()
    {
        transform.Translate(0, 0, Time.deltaTime * -speed);

        yield return null;

        // The return ends once Z passes the starting value, and then the exact start position is
        // restored.
        if (transform.position.z > z-betrag)
        {
            
            transform.position = initialposition;
            transform.tag = "actionable";
            checkTastenEingaben.TastenDruck(gameObject.name);
        }
        else
        {
            StartCoroutine(moveBackBtn());
        }
    }
}
