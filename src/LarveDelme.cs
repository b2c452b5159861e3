/*
 * Drives an object forward while turning, so it circles. It shows an NPC marker for the object and
 * plays a sound after ten seconds, then again at random intervals.
 */
using UnityEngine;

public class LarveDelme : MonoBehaviour {

	public AudioClip kreisch;
	public AudioSource audio;
	GameController gc = GameController.Instance;
	string mname="Kreisch";
	GameObject anzeiger;

	// Use this for initialization
	void Start () {
		Invoke(mname,10);
		// A copy of the marker template is made under the template's own parent.
		anzeiger = Instantiate(gc.canvas1.NPCanzeiger,gc.canvas1.NPCanzeiger.transform.parent);
		anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform,true);
	}

	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * Time.deltaTime *1.5f;
		transform.Rotate(0, Time.deltaTime*20, 0);
	}

	void Kreisch()
	{
		audio.Play();
		// The integer Random.Range excludes its upper bound, so the next sound comes after 7 to 29
		// seconds.
		Invoke("Kreisch",Random.Range(7,30));
	}

	void OnDestroy()
	{
		// The marker is a separate object, so it has to be destroyed here along with this one.
		Destroy(anzeiger);
	}
}
