using UnityEngine;
// Alternative für die generischen Objekte
public class jsonTransform : MonoBehaviour
{
	public Vector3 pos;
	public Quaternion rotation;
	// Use this for initialization
	void Start () {
        // Each save copies the current position and rotation into the serialized fields.
        Speichern.speichern1 += speichern;
    }

    // Update is called once per frame
    void Update () {
        // Drifts and spins continuously, scaled by frame time.
        transform.Rotate(Time.deltaTime * 5, Time.deltaTime * 2, Time.deltaTime * 3);
        transform.Translate(Time.deltaTime * .4f, Time.deltaTime * .3f, Time.deltaTime * .5f, Space.Self);
    }
    void speichern(Speichern s) 
    {
        pos = transform.position;
        rotation = transform.rotation;
    }
    void OnDestroy()
    {
        Speichern.speichern1 -= speichern;
    }
}
