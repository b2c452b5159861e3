/*
 * Tracks the player's health and poison, mirrors both onto two sets of UI bars, and changes
 * post-processing and movement speed by health band. AddDamage is the single entry point for both
 * damage and healing. The first poisoned hit starts vergiftungsTick, which calls AddDamage again
 * every ten seconds until the poison is gone. At zero health it raises PlayerDied, slows time and
 * swaps the camera profile; unless the player is admin, it also locks the player and ends the game
 * after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.PostProcessing;


public class Health : MonoBehaviour {

	GameController gc;

	/// <summary>
	/// TP is the maximum and HP the current value; the bars show HP / TP.
	/// </summary>
	public float TP;
	public float HP;
	/// <summary>
	/// Poison level, kept between 0 and 100 and shown as fillAmount Vergiftung / 100.
	/// </summary>
	public float Vergiftung=0;
    AudioSource audio;
	public AudioClip[] damageSounds;
    public PostProcessingProfile Dead,post;
	public float walkspeed = 5, runspeed = 9;
    Slider healthbar;
    Slider healthbarUI;
    [HideInInspector]public Image poisen;
    [HideInInspector]public Image poisenUI;
    [HideInInspector]public Image poisenFlasche;
    [HideInInspector]public Image poisenUIFlasche;
    #region Event for player death
    public static event System.Action<Health> PlayerDied;
    #endregion

    /// <summary>
    /// Prevents a second tick chain from starting while one is running.
    /// </summary>
    bool vergiftungsSchadencalled;

    public void Start()
    {
        gc = GameController.Instance;
        // The settings are structs, so they are copied, changed and written back to the profile.
        var grain = post.grain.settings;
        var vignette = post.vignette.settings;
        post.grain.enabled = false;
        grain.intensity = 0;
        post.grain.settings = grain;
        vignette.intensity = 0;
        post.vignette.settings = vignette;


        healthbar = gc.canvas1.health;
        healthbarUI = gc.canvas1.HealthUI;
        audio = GetComponent<AudioSource>();
        poisen = gc.canvas1.poisen;
        poisenUI = gc.canvas1.poisenUI;
        // The bottle image is the second child of the poison bar's parent.
        poisenFlasche = poisen.transform.parent.transform.GetChild(1).GetComponent<Image>();
        poisenUIFlasche = poisenUI.transform.parent.transform.GetChild(1).GetComponent<Image>();
        healthbar.value = healthbarUI.value = HP/TP;
        healthbarUI.transform.GetChild(2).GetComponent<Text>().text = HP.ToString() + " / " + TP.ToString();
    }
    public void AddDamage(float damage, float giftDamage = 0, GameObject attacker = null)
    {
        // A negative damage value heals; the result is clamped to 0..TP.
        HP -= damage;
        if (HP < 0)
            HP = 0;
        if (HP > TP)
            HP = TP;
        healthbar.value = healthbarUI.value = HP / TP;
        healthbarUI.transform.GetChild(2).GetComponent<Text>().text = Mathf.Round(HP).ToString() + " / " + TP.ToString();
        if (!vergiftungsSchadencalled)
        {
            if (Vergiftung > 0 || giftDamage > 0)
            {
                gc.hinweis1.Add("Du wurdest vergiftet.\nNimm ein Gegengift ein.", "Erschrocken", 4, 1, false);

                if (gameObject.activeSelf)
                {
                    // StartCoroutine runs the tick immediately up to its wait, before giftDamage
                    // is added below. Example: with Vergiftung 0 and giftDamage 20, the first tick
                    // deals 0 damage; Vergiftung then becomes 20, and the next tick ten seconds
                    // later deals 20 / 3.
                    StartCoroutine(vergiftungsTick());
                }
            }

        }
        Vergiftung += giftDamage;
        if (Vergiftung > 100f) Vergiftung = 100;
        if (Vergiftung <= 0)
        {
            Vergiftung = 0;
            poisenFlasche.enabled = poisenUIFlasche.enabled = false;
        }
        else
        {
            poisenFlasche.enabled = poisenUIFlasche.enabled = true;
        }    
        

        poisen.fillAmount = poisenUI.fillAmount= Vergiftung / 100;
        if (HP > 0)
        {
            var grain = post.grain.settings;
            var vignette = post.vignette.settings;
            if (damage > 30 && !audio.isPlaying)
            {
                audio.PlayOneShot(damageSounds[Random.Range(0, damageSounds.Length)]);
            }

            // The bands overwrite each other in order: below 40 both blocks run and the second one
            // wins. Between 80 and 90 nothing runs, so the previous look and speed stay.
            if (HP < 80)
            {
                post.grain.enabled = true;
                grain.intensity = 0.4f;
                post.grain.settings = grain;
                vignette.intensity = 0.55f;
                post.vignette.settings = vignette;
                gc.fps.moveSpeed = walkspeed- 1;
                gc.fps.sprintSpeed = runspeed- 2;

            }

            if (HP < 40)
            {
                post.grain.enabled = true;
                grain.intensity = 0.65f;
                post.grain.settings = grain;
                vignette.intensity = 0.63f;
                post.vignette.settings = vignette;
                gc.fps.moveSpeed = walkspeed - 2;
                gc.fps.sprintSpeed = runspeed - 4;
            }

            if (HP > 90)
            {

                post.grain.enabled = false;
                vignette.intensity = 0.4f;
                post.vignette.settings = vignette;
                gc.fps.moveSpeed = walkspeed;
                gc.fps.sprintSpeed = runspeed;

            }
        }
        else
        {


            PlayerDied?.Invoke(this);
            gc.hinweis1.Add("Gestorben :-(", "Erschrocken", 5, 0, false);
            // The Invoke below counts scaled time, so at a time scale of 0.6 the 3-second delay
            // lasts 5 real seconds.
            Time.timeScale = 0.6f;
            transform.GetChild(0).GetComponent<PostProcessingBehaviour>().profile = Dead;
            // Admins keep control, and the game does not end.
            if (!gc.CheckAdmin())
            {
                GetComponent<PlayerFPSController>().lockMovement = true;
                GetComponent<Player>().enabled = false;
                Invoke("playerDied", 3);
            }
        }
    }
    /// <summary>
    /// Resets grain and vignette on the post profile before ending the game.
    /// </summary>
    void playerDied()
    {
        var grain = post.grain.settings;
        var vignette = post.vignette.settings;

        post.grain.enabled = false;
        grain.intensity = 0;
        post.grain.settings = grain;
        vignette.intensity = 0;
        post.vignette.settings = vignette;
        gc.EndGame();
    }
    /// <summary>
    /// Each tick deals a third of the current poison and then lowers it by 2. Example: Vergiftung
    /// 30 deals 10 damage and leaves 28.
    /// </summary>
    IEnumerator vergiftungsTick()
    {
        vergiftungsSchadencalled = true;
        // The flag is already set, so this nested AddDamage does not start another tick.
        AddDamage(Vergiftung / 3, 0);
        Vergiftung -= 2;
        if (Vergiftung < 0)
            Vergiftung = 0;
        poisen.fillAmount = poisenUI.fillAmount = Vergiftung / 100;
        yield return new WaitForSeconds(10);
        // The chain stops once poison reaches 0, including when something else lowers Vergiftung.
        if (Vergiftung > 0)
        {
            StartCoroutine(vergiftungsTick());
        }
        else
        {
            vergiftungsSchadencalled = false;
            poisenFlasche.enabled = poisenUIFlasche.enabled = false;
        }
    }
}
