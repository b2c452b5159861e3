/*
 * When any collider enters the trigger, this shows a torch tip in the Tipps text, hides
 * GruftObjects and starts a timer. After five seconds Update clears the text and removes this
 * component. Start must have run first, because it fetches the Text.
 */
using UnityEngine.UI;
using UnityEngine;

public class TriggerDunkelheit : MonoBehaviour {

    public GameObject Tipps;
    public GameObject GruftObjects;
	public float timer;
    private Text instructions;
    bool angezeigt;
    float waittime = 5;

    void OnTriggerEnter (Collider other) {
        instructions.text = "Tipp: Entzünde in dunklen\nBereichen deine Fackel (l)";
        print("They mostly come at night");
        angezeigt = true;
        GruftObjects.SetActive(false);        
    }
    void Start()
    {
        instructions = Tipps.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {
       


        if (angezeigt)
        {
            timer += Time.deltaTime;

            if(timer>waittime)
            {
                instructions.text = "";
                Destroy(this);
            }
        }

    }
}
