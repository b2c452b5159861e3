using UnityEngine;

public class callEvent : MonoBehaviour {

    Aktion aktion;
	// Use this for initialization
	void Start () {
        aktion = GetComponent<Aktion>();
	}
	
	// Update is called once per frame
	void Update () {
		// Pressing A fires the Aktion on this object once, then this component removes itself.
		if(Input.GetKeyDown(KeyCode.A))
        {
            aktion.Action.Invoke();
            GameController.Instance.canvasOpener.hinweis1.Add("Aktion", "", 2, 0, false, true);
            Destroy(this);
        }
    }
}
