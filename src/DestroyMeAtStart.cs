using UnityEngine;

public class DestroyMeAtStart : MonoBehaviour
{
    public float delay;

    // Start is called before the first frame update
    private void Start()
    {
        // With a delay of 0 the object is gone at the end of this frame.
        Destroy(gameObject, delay);
    }
}
