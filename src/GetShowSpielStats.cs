/*
 * Each time it is enabled, shows the player's name, level and playtime measured from Starttime.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetShowSpielStats : MonoBehaviour {
	public GameController gc;

	public Text text;

	void OnEnable () {
		float spielzeit = Time.time - gc.playerScript.Starttime;
		// Only whole hours and minutes are kept; for example, 3725 s gives 1h 2m.
		float h = Mathf.Floor(spielzeit / 3600);
		float m = Mathf.Floor ((spielzeit % 3600) / 60);


		text.text = gc.playerScript.Spielername + "\nLevel " + gc.playerScript.playerLevel + "\nPlaytime " + h + "h " + m + "m";
	}
}
