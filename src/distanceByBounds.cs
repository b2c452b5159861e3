/*
 * Keeps the starting offset from boundingCube, scaled each frame by the cube's larger X or Y
 * scale. A scale of 2 doubles the distance.
 */
using UnityEngine;

public class distanceByBounds : MonoBehaviour {

    public Transform boundingCube;
    Vector3 CubeCamV3;


    private void Start()
    {
        CubeCamV3 = transform.position - boundingCube.position;
    }

    void Update () {

        float maxScale = Mathf.Max(boundingCube.localScale.x, boundingCube.localScale.y);

        transform.position = boundingCube.position + CubeCamV3 * maxScale;
		
	}
}
