/*
 * Holds interaction settings and lets callers fire the configured Action event through
 * callActionEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Aktion : MonoBehaviour {

	public bool aktion;
	public string hinweistext;
	public bool Verboten;
	public UnityEvent Action;

	public void callActionEvent()
	{
		Action.Invoke();
	}
}
