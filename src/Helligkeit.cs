/*
 * Drives the post-exposure of the player's normal post-processing profile from a slider. It saves
 * the value under the Gamma key and shows it in a label.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class Helligkeit : MonoBehaviour {

	public PostProcessingProfile Post;
	Text gammaWert;
	float gamma;
	// Use this for initialization
	void Start () {
		// Exposure is written into the game view's profile asset, also while the menu's is on the camera.
		Post = GameController.Instance.playerScript.PostNormal;
		if (Post != null)
        {
            gammaWert = transform.GetChild(3).GetComponent<Text>();
        }
        // GetFloat returns 0 when the key is missing, and only a positive stored value is applied,
        // so a value at or below 0 leaves the profile unchanged.
        gamma = PlayerPrefs.GetFloat("Gamma");
        if (gamma > 0)
        {
            var colorGrading = Post.colorGrading.settings;
            colorGrading.basic.postExposure = gamma;
            Post.colorGrading.settings = colorGrading;
            GetComponent<Slider>().value = gamma;
            gammaWert.text =  gamma.ToString();
        }
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, and each run applies and saves the same value.
	/// </summary>
	void OnGUI () {
		Slider helle = GetComponent<Slider>();
		// Rounds to one decimal before the value is applied and saved, so 0.46 becomes 0.5.
		helle.value = (float)Math.Round(helle.value, 1);
        var colorGrading = Post.colorGrading.settings;
        colorGrading.basic.postExposure = helle.value;
        Post.colorGrading.settings = colorGrading;
        PlayerPrefs.SetFloat("Gamma", helle.value);
        gammaWert.text = helle.value.ToString();
	}
}
