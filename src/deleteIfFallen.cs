/*
 * Ten seconds after start, destroys the object if it is below y -50. Otherwise it strips the
 * Rigidbody and MeshCollider and marks the object static. The component removes itself at twelve
 * seconds.
 */
using UnityEngine;

public class deleteIfFallen : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("checkY", 10);
        Destroy(this, 12);
    }

    private void checkY()
    {
       
        if (transform.position.y < -50)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<MeshCollider>());
            gameObject.isStatic = true;
        }
    }
}
