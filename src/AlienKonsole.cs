/*
 * Invokes Gelösst only when the AlienButton on every direct child reports korrekt, returning early
 * at the first incorrect one.
 */
using UnityEngine;
using UnityEngine.Events;

public class AlienKonsole : MonoBehaviour {

	public UnityEvent Gelösst;

	public void check () {
		foreach (Transform c in transform)
		{
			if (!c.gameObject.GetComponent<AlienButton>().korrekt)
			{
				return;
			}
		}
		Gelösst.Invoke();
	}
}
