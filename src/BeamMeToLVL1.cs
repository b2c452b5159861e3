/*
 * Passes BeamString to the controller's loader when the object tagged Player, looked up at start,
 * enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeamMeToLVL1 : MonoBehaviour {

	public GameObject player;
	public string BeamString;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == player) GameController.Instance.load.Beam(BeamString);
	}


	// Use this for initialization
	void Start () {
		
		player = GameObject.FindGameObjectWithTag ("Player");
	}
}
