using UnityEngine;

[ExecuteInEditMode]
public class ShowAbsolutePosition : MonoBehaviour
{
    public Vector3 absolutePosition;

    void Update()
    {
        absolutePosition = this.transform.position;
    }
}
