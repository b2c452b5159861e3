using UnityEngine;

/// <summary>
/// Defines empty Start and Update methods and no fields.
/// </summary>
public class showEmiRate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
