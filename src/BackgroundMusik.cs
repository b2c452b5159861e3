/*
 * Plays background music that fades in to half volume after a three-second wait. Every 240 seconds
 * it fades out, switches to a random clip from hintergrundClips and fades in again. changeBKSound
 * interrupts this cycle, fades over to a given clip and restarts the cycle timed to that clip's
 * end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BackgroundMusik : MonoBehaviour {

	public AudioClip[] hintergrundClips;
	public AudioSource audio;


	// Use this for initialization
	void Start () {
		audio.volume = 0;
		StartCoroutine (FadeIn ());
		InvokeRepeating ("crossfadeClips", 240, 240f);
	}

	void crossfadeClips(){
		StartCoroutine (FadeOut ());
	}

	private IEnumerator FadeIn() {
		yield return new WaitForSeconds (3f);
		// Volume rises by deltaTime/5 each frame, so 0 to 0.5 takes about 2.5 seconds.
		for (float i=audio.volume; i < 0.5f; i+=Time.deltaTime/5) {
			audio.volume = i;
			yield return null;
		}
	}
	private IEnumerator FadeOut() {
		yield return new WaitForSeconds (1f);
		for (float i=audio.volume; i > 0; i-=Time.deltaTime/5) {
			audio.volume = i;
			yield return null;
		}
		audio.clip = hintergrundClips [Random.Range(0,hintergrundClips.Length)];
		audio.Play ();
		StartCoroutine (FadeIn ());
	}


	public void changeBKSound(AudioClip clip){
		// Stops any running fade and the repeating crossfade so they cannot change the volume
		// during the new transition.
		StopAllCoroutines ();
		CancelInvoke ();
		StartCoroutine (changeBKFadeOut (clip));	
	}

	private IEnumerator changeBKFadeOut(AudioClip clip) {
		float i = audio.volume;
		while (i > 0) {
			audio.volume = i;
			yield return null;
			i-=Time.deltaTime/2;
		}
		audio.clip = clip;
		audio.Play ();
		i = 0;
		while (i < 0.5f) {
			audio.volume = i;
			yield return null;
			i+=Time.deltaTime;
		}
		// The next crossfade starts 3 seconds before the clip ends, e.g. at 57 s for a 60-second
		// clip, then every 240 s.
		InvokeRepeating ("crossfadeClips", clip.length-3f, 240);
	}
}
