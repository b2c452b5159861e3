/*
 * A projectile. At start it finds the object tagged Player. When it hits an object named
 * FPSController, it deals 20 damage through that player's Health.
 */
using UnityEngine;

public class Geschoss : MonoBehaviour
{
    public GameObject player;

    private void OnCollisionEnter(Collision collision)
    {
        print("kollision");
        if (collision.gameObject.name == "FPSController")
        {
            print("kollision Player");
            player.GetComponent<Health>().AddDamage(20f);
        }
    }

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
    }
}
