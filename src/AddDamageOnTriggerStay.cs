/*
 * While any collider stays inside this trigger, damage is applied through the shared game
 * controller's health every physics step.
 */
using UnityEngine;

public class AddDamageOnTriggerStay : MonoBehaviour {

	private GameController gc;
	public int damagePerSecond=25;
	public float PoisendamagePerSecond;

	// Use this for initialization
	void Start () {
		gc = GameController.Instance;
	}
	
	void OnTriggerStay (Collider other) {
		// Scaling by Time.deltaTime makes the rate per second; for example, 25 × 0.02 s gives 0.5
		// this step.
		gc.health.AddDamage(Time.deltaTime * damagePerSecond,PoisendamagePerSecond,null);
	}
}
