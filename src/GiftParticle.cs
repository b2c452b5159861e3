/*
 * When a particle of this system hits the controller's player, calls Health.AddDamage with 0 as
 * the first value, giftDamage as the second, and the root object of this hierarchy.
 */
using UnityEngine;

public class GiftParticle : MonoBehaviour
{
    private GameObject player;
    private Health health;
    public float giftDamage = 10f;
    // Start is called before the first frame update
    void Start()
    {
        player = GameController.Instance.player;
        health = GameController.Instance.health;
    }

    public void OnParticleCollision(GameObject other)
    {
        if(other == player)
        {
            health.AddDamage(0f,giftDamage,transform.root.gameObject);
        }
    }
}
