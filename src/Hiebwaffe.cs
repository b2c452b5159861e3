/*
 * Starts a melee swing: enables SchlagSchaden, sets the hieb animator flag and plays the swing
 * sound 0.1 seconds later. It then blocks another swing until nachladezeit has passed.
 */
using UnityEngine;

public class Hiebwaffe : MonoBehaviour {
	public string waffenName;
	public float schaden;
	public float nachladezeit=0;
	public bool weaponInactive;

	public AudioClip hieb;
	public bool hiebmoeglich=true;
	public Animator anim;
	public Rigidbody rb;
	public AudioClip[] hits;
	public SchlagSchaden schlagSchaden;




	public void angreifen()
	{
		if(!weaponInactive && hiebmoeglich)
			{
			schlagSchaden.enabled = true;
			anim.SetBool("hieb", true);	

				Invoke("WaffeBereit", nachladezeit);

			Invoke("PlayHiebSound", 0.1f);

			anim.speed = 1;
				// Stays false until WaffeBereit runs, so repeated calls in the meantime only reset
				// the animator speed.
				hiebmoeglich = false;
			}
			else
			{
				anim.speed = 1;
			}

	}

    void PlayHiebSound()
    {
        AudioSource.PlayClipAtPoint(hieb, transform.position);
    }

	void WaffeBereit()
	{
		hiebmoeglich=true;
		// Damage is active only from the swing until the end of the reload delay.
		schlagSchaden.enabled= false;
	}
}
