/*
 * Hides a health bar's CanvasGroup while the slider is full. checkHealth fades it out at a value
 * of 1 or more, or fades it in when it is fully hidden. Each fade restarts itself every frame
 * until alpha reaches 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideHealthwhenfull : MonoBehaviour {

	public CanvasGroup canvasGroup;
	public Slider slider;

	void Start() {
		if(slider.value==1)
			canvasGroup.alpha = 0;
	}

	public void checkHealth() {
		if (slider.value >=1 && canvasGroup.alpha > 0) {
			// Stopping first keeps a single fade chain running.
			StopAllCoroutines();
			StartCoroutine(fadeOut());
		} 
		if (canvasGroup.alpha <= 0) {
			StopAllCoroutines();
			StartCoroutine (fadeIn ());
		}
	}

	IEnumerator fadeOut() {
		canvasGroup.alpha -= Time.deltaTime/2;
		yield return null;
		if (canvasGroup.alpha > 0)
			StartCoroutine (fadeOut ());
	}

	IEnumerator fadeIn() {
		canvasGroup.alpha += Time.deltaTime*2;
		yield return null;
		if (canvasGroup.alpha < 1)
			StartCoroutine (fadeIn ());
	}
}
