/*
 * Flashlight that toggles on the middle mouse button or L while the menu is closed. When lit, it
 * turns smoothly toward rayC.hitPoint, and the scroll wheel widens or narrows it.
 */
using UnityEngine;

//dynamische Taschenlampe
public class Taschenlampe : MonoBehaviour {
    public float SW;
    Light light;
    //focus
    public raycast rayC;

    Quaternion initRot;
    public AudioSource audio;

    void Start() {
        initRot = transform.localRotation;
        light = GetComponent<Light>();
    }

    void Update() {
        if (Input.GetMouseButtonDown(2) || Input.GetKeyDown(KeyCode.L)) {
            if (GameController.Instance.canvas1.Menu.activeSelf)
                return;

            light.enabled = !light.enabled;
            audio.Play();
        }

        //WICHTIG: Garkeine Berechnungen, wenn ausgeschaltet
        if (light.enabled) {
            //Rotation
            if (rayC.hitPoint != Vector3.zero) {
                // Each frame it moves about deltaTime times 7 of the way toward the hit point. A
                // hitPoint of Vector3.zero counts as no target and restores the start local
                // rotation.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(rayC.hitPoint - transform.position), Time.deltaTime * 7);
            }
            else
                transform.localRotation = initRot;

            //scrollWheel for focus
            SW = Input.GetAxis("Mouse ScrollWheel");
            // Scrolling up works only while intensity is below 2.3, while scrolling down always
            // works. A step of 0.1 adds 0.1 intensity, 0.3 range and 0.35 degrees of spot angle.
            if (light.intensity < 2.3f || SW < 0) {
                if (SW != 0) {
                    light.intensity += SW;
                    light.range = light.range + (SW * 3);
                    light.spotAngle = light.spotAngle + (SW * 3.5f);
                }
            }
        }
    }
}
