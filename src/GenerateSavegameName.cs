using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class GenerateSavegameName : MonoBehaviour {
	
	/// <summary>
	/// Default save name is scene-ddMMyy_HHmm, with a 24-hour clock.
	/// </summary>
	void OnEnable () {
		string temp = SceneManager.GetActiveScene().name;

		if (temp == "Außenszene")
			temp = "Amphor-Moohr";

		var d = DateTime.Now;
		string s = d.ToString("ddMMyy_HHmm");

		GetComponent<InputField>().text = temp + "-" + s;
	}
}
