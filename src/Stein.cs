using UnityEngine;

public class Stein : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (gameObject.GetComponent<Aktion>().aktion)
        {
            gameObject.AddComponent<Rigidbody>();
            Destroy(this);
        }
    }
}
