using UnityEngine;

public class SandsturmBoden : MonoBehaviour
{
    GameController gc;
    Transform playerTr;
    float initialHoehe;
    ParticleSystem ps;
    public Sun sun; 
    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.Instance;
        ps = GetComponent<ParticleSystem>();
        playerTr = gc.player.transform;
        initialHoehe = transform.position.y;
        // First check after 30 s, then every 60 s. Particles stop while sun.t is above 0.4.
        InvokeRepeating("checkDayNightState", 30, 60);
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the player's full position every frame.
        transform.position = playerTr.position;
    }

    void checkDayNightState() {
        if (sun.t > 0.4f)
        {
            ps.Stop();
        } else
        {
            ps.Play();
        }
    }
}
