/*
 * On Start, pushes the fireball upward with a random sideways tilt. The force is random between
 * thrust−300 and thrust+400. The fireball is destroyed after destroyafterSek seconds, and any
 * collision activates its fifth child.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public float thrust;
    public Rigidbody rb;
    public float destroyafterSek = 6f;

    private void OnCollisionEnter(Collision collision)
    {
        transform.GetChild(4).gameObject.SetActive(true);
    }

    private void Start()
    {
        rb.AddForce(new Vector3(Random.Range(-0.7f, 0.7f), 1, Random.Range(-0.7f, 0.7f)) * Random.Range(thrust - 300, thrust + 400));
        Destroy(gameObject, destroyafterSek);
    }
}
