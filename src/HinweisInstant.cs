/*
 * Shows a one-line hint over a background strip sized to the text; an empty string clears the text
 * and hides the strip.
 */
using UnityEngine;
using UnityEngine.UI;

public class HinweisInstant : MonoBehaviour {
	GameController gc;

	public Text text;
	public Image hintergrundstreifen;
	RectTransform rect;

	void Start() {
		gc = GameController.Instance;
		text.text = "";
		hintergrundstreifen.enabled = false;
		rect = hintergrundstreifen.rectTransform;
	}

	public void Add(string hinweisText) {
		if (hinweisText != "") {
			text.text = hinweisText;
			// The strip is 9 units wide per character, so 20 characters give 180; its height is
			// kept.
			rect.sizeDelta = new Vector2(hinweisText.Length * 9, rect.sizeDelta.y);
			hintergrundstreifen.enabled = true;
		} else {
			text.text = "";
			hintergrundstreifen.enabled = false;
		}
	}

	void OnDisable() {
		text.text = "";
	}
}
