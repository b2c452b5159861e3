/*
 * Moves a barrier between its start position and an offset target, depending on how far away the
 * player is. A coroutine checks the distance every half second and sets move. Update then picks
 * the target once and eases the object toward it. It fades the loop sound near the end and snaps
 * the object into place, after which zu is recomputed from the final position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.Collections.Generic;

public class Gitterbarriere : MonoBehaviour {

	GameController gc;

	AudioSource audio;
	public AudioClip endsound;
	/// <summary>
	/// True while the barrier sits at initPos; it is updated only when a move finishes.
	/// </summary>
	public bool zu = true;
	public float distance;
	/// <summary>
	/// Elapsed time is divided by this value, so larger values move more slowly: at 50 the blend
	/// fraction grows by 0.02 per second.
	/// </summary>
	public float speed = 50;
	public float aufmachDistanz = 5;
	public float zumachDistanz=8;
	public bool move;
	float startTime;
	float audioVolume;
	public bool aendern;
	WaitForSeconds wait = new WaitForSeconds(0.5f);
	Transform playerTr;
	public Vector3 versatz;
	public Vector3 initPos;
	public Vector3 ziel;
	public Vector3 movePos;
	void OnDisable()
    {
	 	CancelInvoke();
     	StopAllCoroutines();
	}
	void Start()
	{
		gc = GameController.Instance;
		audio = GetComponent<AudioSource>();
		if (audio)
		{
			audioVolume = audio.volume;
		}
		initPos = transform.position;
		ziel = initPos + versatz;
		playerTr = gc.player.transform;
		// Without a positive closing distance no checking starts, and the barrier moves only if
		// move is set from outside.
		if (zumachDistanz > 0)
		{
		 StartCoroutine(chkDistance());
		} 
	}
	 IEnumerator chkDistance()
    {
		if(!move)
		{
        distance = Vector3.Distance(playerTr.position, transform.position);
        if (distance < aufmachDistanz && zu)
            {
                move = true;
            }
            if (distance > zumachDistanz && !zu)
            {
                move = true;
            }
        if(move)
        {
            startTime = Time.time;
            if (audio)
            {
                audio.Play();
            }
            
        }
		}
		yield return wait;
		// The coroutine restarts itself after each wait, so checking continues until the component
		// is disabled.
		StartCoroutine(chkDistance());
    }
	void Update()
	{
		if(move)
		{    
			
			// aendern marks that the target for the current move has already been chosen, so it is
			// fixed once per move.
			if(!aendern)
			{
				if(zu)
				{
					movePos = ziel;
				}
				else
				{
					movePos = initPos;
				}
			startTime = Time.time;
            if (audio)
            {
                audio.Play();
            }
            aendern = true;
			}
            float fracJourney = (Time.time - startTime) / speed;
			// Slerp starts from the current position each frame, so each step shrinks with the
			// remaining distance while the growing fraction keeps the motion from stalling.
			transform.position=Vector3.Slerp(transform.position, movePos, fracJourney);
			float d = Vector3.Distance(transform.position, movePos);
			if(d< 1 && audio)
			{
			    audio.volume =audioVolume*d;
			}
			if (d< 0.04f && audio)
			{
			    audio.Stop();
			}
			if(d<0.01f)
			{
                transform.position = movePos;
				// The state comes from equality with initPos, so finishing a move at ziel leaves
				// zu false.
				zu = transform.position==initPos;
				move = aendern = false;
				if(audio)
				{
				audio.volume = audioVolume;
				}
				if(audio && endsound)
				{
				audio.PlayOneShot(endsound);
				}
			}
		}
	}
}
