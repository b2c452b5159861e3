/*
 * After StartDelay seconds, raises the volume by Time.deltaTime / timetoreachtV per frame, so
 * rising from 0 to 1 takes timetoreachtV seconds. The component removes itself once volume passes
 * targetVolume. mute toggles the object's active state.
 */
using UnityEngine;

public class audioFadeIn : MonoBehaviour {

   AudioSource audio;
    public float targetVolume;
    public float timetoreachtV;
    public float StartDelay;
    bool start;
    // Use this for initialization
    void Start () {

        audio = GetComponent<AudioSource>();

        Invoke("StartSound", StartDelay);

    }
	
	// Update is called once per frame
	void Update () {
		
		if(start)
        {
            audio.volume += Time.deltaTime / timetoreachtV;
        }
        if (audio.volume > targetVolume)
        {
            Destroy(this);
        }

    }

    void StartSound()
    {
        start = true;
    }

    public void mute()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

}
