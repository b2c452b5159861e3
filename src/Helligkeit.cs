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
        // A stored value of 0 or less, or none at all, leaves the profile and slider as they are.
        gamma = PlayerPrefs.GetFloat("Gamma");
        if (gamma > 0)
        {
            var lo = Post.colorGrading.settings;
            lo.basic.postExposure = gamma;
            Post.colorGrading.settings = lo;
            GetComponent<Slider>().value = gamma;
            gammaWert.text =  gamma.ToString();
        }
	}
	
	/// <summary>
	/// OnGUI can run several times per frame. Each call rounds the slider to one decimal, applies
	/// it as postExposure and saves it.
	/// </summary>
	void OnGUI () {
		Slider helle = GetComponent<Slider>();
		helle.value = (float)Math.Round(helle.value, 1);
        var lo = Post.colorGrading.settings;
        lo.basic.postExposure = helle.value;
        Post.colorGrading.settings = lo;
        PlayerPrefs.SetFloat("Gamma", helle.value);
        gammaWert.text = helle.value.ToString();
	}
}
