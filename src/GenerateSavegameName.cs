/*
 * Fills its InputField with the active scene name, one scene being shown under another name,
 * followed by a timestamp of day, month, two-digit year, hour and minute.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class GenerateSavegameName : MonoBehaviour {
	
	void OnEnable () {
		string szenenName = SceneManager.GetActiveScene().name;

		if (szenenName == "Außenszene")
			szenenName = "Amphor-Moohr";

		string s = DateTime.Now.ToString("ddMMyy_HHmm");

		GetComponent<InputField>().text = szenenName + "-" + s;
	}
}
