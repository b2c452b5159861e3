/*
 * Quicksand trigger that reacts only to the player. Entering disables the terrain collider, and
 * staying lowers senkBox and drains the FPS controller's move, sprint and jump values. Leaving
 * restores them all from the values cached in Start, and sinking too far applies fatal damage.
 */
using UnityEngine;

public class Treibsand : MonoBehaviour
{
    GameController gc;
    public GameObject terrain;
    public GameObject senkBox;

    Vector3 senkboxInitialPos;
    int terrainInitalLayer;
    //initial FPSController Werte
    public PlayerFPSController fps;
    float fpsInitialmoveSpeed;
    float fpsInitialSprintSpeed;
    float fpsInitialJumpPower;

    void Start()
    {
        gc = GameController.Instance;

        senkboxInitialPos = senkBox.transform.position;
        terrainInitalLayer = terrain.gameObject.layer;

        fps = gc.player.GetComponent<PlayerFPSController>();

        fpsInitialmoveSpeed = fps.moveSpeed;
        fpsInitialSprintSpeed = fps.sprintSpeed;
        fpsInitialJumpPower = fps.jumpPower;
    }

    void OnTriggerEnter(Collider other)
    {
        // The player object comes from GameController in Start, and every trigger callback ignores
        // other colliders.
        if (other.gameObject != fps.gameObject) return;
        terrain.GetComponent<TerrainCollider>().enabled = false;
        print("Treibsand Enter");
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject != fps.gameObject) return;
        print("Treibsand Stay");
        // senkBox drops 0.1 units per second, so the 1.45 limit is reached after about 14.5
        // seconds of continuous stay.
        senkBox.transform.position -= new Vector3(0, Time.deltaTime / 10, 0);

        // moveSpeed falls by about 0.53 per second. The checks stop moveSpeed near 0 and sprint
        // and jump near 0.5, and each value can end one frame's step below its limit.
        if (fps.moveSpeed > 0)
            fps.moveSpeed -= Time.deltaTime / 1.9f;

        if (fps.sprintSpeed > 0.5f)
            fps.sprintSpeed -= Time.deltaTime;

        if (fps.jumpPower > 0.5f)
            fps.jumpPower -= Time.deltaTime * 2;

        if (senkBox.transform.position.y < senkboxInitialPos.y - 1.45f)
        {
            fps.gameObject.GetComponent<Health>().AddDamage(10000);
            // Removing the component ends the trap, so OnTriggerExit no longer restores the
            // terrain collider or the speeds.
            Destroy(this);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject != fps.gameObject) return;
        print("Treibsand Exit");
        terrain.GetComponent<TerrainCollider>().enabled = true;
        senkBox.transform.position = senkboxInitialPos;

        fps.moveSpeed = fpsInitialmoveSpeed;
        fps.sprintSpeed = fpsInitialSprintSpeed;
        fps.jumpPower = fpsInitialJumpPower;
    }
}
