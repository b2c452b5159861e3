/*
 * Experience bar. Add sets a fill target and starts moveHandle, which lerps the slider toward that
 * target one frame per step and restarts itself until it is within 2 of it. Crossing maxValue
 * raises the level, widens the range on both sliders and grants TP_Bonus. FadeOutHinweis then
 * hides the amount label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EP : MonoBehaviour {
	GameController gc;
	public CanvasGroup canvasGroup;
	public Text text;
	public Text curLvl;
	public Text nextLvl;
	public AudioSource audio;
	public Slider slider, sliderMenu;
	float TdT;
	int initialMaxValue;
	public int TP_Bonus = 10;
	int playerLevel = 1;
	// Target of the running fill; 0 once the bar has reached it.
	float ziel;

	void Update() {
		if (Input.GetKeyDown(KeyCode.J))
		if (gc.CheckAdmin())
			Add(Random.Range(23, 72));
	}

	void Start() {
		gc = GameController.Instance;
		initialMaxValue = (int)slider.maxValue;
	}

	public void Add(int amount) {
		if (amount > 0) {
			// Ensures that only one moveHandle chain or fade drives the slider and label.
			StopAllCoroutines();
			text.text = amount + " EP";
			// The lerp factor is frame time scaled by 1/timeScale; for example, deltaTime 0.02 at
			// timeScale 0.5 gives 0.04.
			TdT = Time.deltaTime * (1 / Time.timeScale);

			// A new fill heads for what an unfinished one still owed plus the new amount.
			ziel = Mathf.Max(ziel, slider.value) + amount;
			StartCoroutine(moveHandle(ziel));

			if (amount > 9) {
				canvasGroup.alpha = 1;
				audio.PlayDelayed(0.1f);
				audio.volume = amount / 70f;
			}
		}
	}

	IEnumerator moveHandle(float handleZiel) {
		
		slider.value = Mathf.Lerp(slider.value, handleZiel, TdT); 

		if (slider.value >= slider.maxValue) {

			slider.minValue = sliderMenu.minValue = slider.maxValue;
			// The next range grows by playerLevel * initialMaxValue / 2 in integer math. With
			// initialMaxValue 100, the new max is the old max + 50 at level 1 and the old max +
			// 100 at level 2.
			slider.maxValue = sliderMenu.maxValue = slider.minValue + playerLevel * initialMaxValue / 2;

			playerLevel++;
			gc.hinweis1.Add("Du hast Level "+ playerLevel +" erreicht", "", 5f, 2, false, true);

			gc.health.TP += TP_Bonus;
			gc.health.AddDamage(0);
			// nextLvl must hold integer text; the old next level becomes the current level and is
			// written to the player script.
			int nLevel = int.Parse(nextLvl.text);
			curLvl.text = nextLvl.text;
			nextLvl.text = ""+(nLevel + 1);
			gc.playerScript.playerLevel = nLevel;
			sliderMenu.transform.parent.GetChild(2).GetComponent<Text>().text = curLvl.text;
			sliderMenu.transform.parent.GetChild(3).GetComponent<Text>().text = nextLvl.text;
		}
			
		yield return null;

		// Within 2 of the target the value snaps to it, ziel resets, and a visible label starts
		// fading.
		if (handleZiel - slider.value < 2) {
			TdT = Time.deltaTime * (1 / Time.timeScale);
			slider.value = handleZiel; 
			ziel = 0;
			if (canvasGroup.alpha > 0)
				StartCoroutine (FadeOutHinweis ());
		} else
			StartCoroutine(moveHandle(handleZiel));
	}

	IEnumerator FadeOutHinweis(){
		// Alpha falls by 2 * TdT per frame from 2, so the fade takes about 1/TdT frames, e.g. 50
		// at TdT 0.02.
		float alpha = 2;
		while (alpha >= 0) {
			canvasGroup.alpha = alpha;
			yield return null;
			alpha -= TdT*2;
		}
		canvasGroup.alpha = 0;
		text.text = "";
	}
}
