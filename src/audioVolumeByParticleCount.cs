/*
 * Volume is 0.05 per live particle, so twenty particles give full volume.
 */
using UnityEngine;

public class audioVolumeByParticleCount : MonoBehaviour {

    public ParticleSystem ps;
    public AudioSource audio;

    private void Update()
    {
        audio.volume = ps.particleCount * 0.05f;
    }
}
