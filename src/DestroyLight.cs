using UnityEngine;

public class DestroyLight : MonoBehaviour
{
    public Light light;
    public float after = 0.1f;

    // Start is called before the first frame update
    private void Start()
    {
        // Removes only the Light component after the delay, not the object.
        Destroy(light,after); }
}
