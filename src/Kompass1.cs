using UnityEngine;
using UnityEngine.UI;

public class Kompass1 : MonoBehaviour {

	private Transform playerTr;
	public RawImage kompassImageRAW;

	// Use this for initialization
	void Start () {
		playerTr = GameController.Instance.player.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// A full turn scrolls one texture width; 90° gives 0.25.
		kompassImageRAW.uvRect = new Rect((playerTr.localEulerAngles.y/360)-100, 0, 1, 1);
	}
}
