using System.Collections.Generic;
using UnityEngine;


public class ChangeFootStepsSounds : MonoBehaviour {
    public AudioClip[] footsteps;
    List<AudioClip> vorherigeFootsteps = new List<AudioClip>();
    PlayerFPSController fps;

	// Use this for initialization
	void Start () {
        fps = GameController.Instance.fps;

	}

    private void OnTriggerEnter(Collider collision)
    {
        // Saves the current clips before overwriting them so that leaving the zone can restore
        // them. A further collider entering while the zone's clips are on keeps the saved ones.
        if (vorherigeFootsteps.Count > 0 && fps.walkSounds[0] == footsteps[0]) return;
        vorherigeFootsteps.Clear();
        foreach(AudioClip s in fps.walkSounds)
        {
            vorherigeFootsteps.Add(s);
        }
        // Exactly four clips are swapped, so walkSounds and footsteps each need at least four
        // entries.
        for(int i=0;i<4;i++)
        {
            fps.walkSounds[i] = footsteps[i];
        }


    }

    private void OnTriggerExit(Collider collision)
    {
        for (int i = 0; i < 4; i++)
        {
            fps.walkSounds[i] = vorherigeFootsteps[i];
        }
    }
}
