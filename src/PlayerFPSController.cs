using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's first-person controller. It moves the player by the movement axes at moveSpeed
/// (sprintSpeed while sprintButton is held, half speed while crouchButton is held), jumps with
/// jumpPower on jumpButton, turns the view by the mouse axes times mouseSensitivity into
/// m_goalAngles (x: the camera's pitch, y: the body's heading) and plays walkSounds while walking.
/// lockMovement and lockCamera stop moving and turning; a disabled controller does neither.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerFPSController : MonoBehaviour
{
    public bool lockMovement;
    public bool lockCamera;
    public float moveSpeed = 4f;
    public float sprintSpeed = 8f;
    public float jumpPower = 5f;
    public float mouseSensitivity = 2f;
    public float stepInterval = 0.5f;
    public KeyCode jumpButton = KeyCode.Space;
    public KeyCode sprintButton = KeyCode.LeftShift;
    public KeyCode crouchButton = KeyCode.C;
    public List<AudioClip> walkSounds = new List<AudioClip>(new AudioClip[4]);
    public Vector3 m_goalAngles;

    /// <summary>The current walking speed.</summary>
    public float speed { get; private set; }

    private CharacterController controller;
    private Transform kamera;
    private AudioSource audio;
    private float verticalVelocity;
    private float nextStep;

    private void Awake()
    {
        controller = GetComponent<CharacterController>();
        audio = GetComponent<AudioSource>();
        kamera = transform.childCount > 0 ? transform.GetChild(0) : transform;
        m_goalAngles = transform.rotation.eulerAngles;
        jumpButton = Stored("jumpKey", jumpButton);
        sprintButton = Stored("runKey", sprintButton);
        crouchButton = Stored("crouchKey", crouchButton);
    }

    /// <summary>A key rebound in the options (KeySelectorControlls) overrides the Inspector's.</summary>
    static KeyCode Stored(string name, KeyCode key) => PlayerPrefs.HasKey(name) ? (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(name)) : key;

    private void Update()
    {
        if (!lockCamera)
        {
            m_goalAngles.y += Input.GetAxis("Mouse X") * mouseSensitivity;
            m_goalAngles.x -= Input.GetAxis("Mouse Y") * mouseSensitivity;
            // The pitch is kept between straight down and straight up.
            float pitch = Mathf.DeltaAngle(0, m_goalAngles.x);
            m_goalAngles.x = Mathf.Clamp(pitch, -89f, 89f);
        }
        transform.rotation = Quaternion.Euler(0, m_goalAngles.y, 0);
        if (kamera != transform) kamera.localRotation = Quaternion.Euler(m_goalAngles.x, 0, 0);

        Vector3 move = Vector3.zero;
        speed = 0;
        if (!lockMovement)
        {
            move = transform.right * Input.GetAxis("Horizontal") + transform.forward * Input.GetAxis("Vertical");
            move = Vector3.ClampMagnitude(move, 1f);
            float s = Input.GetKey(sprintButton) ? sprintSpeed : moveSpeed;
            if (Input.GetKey(crouchButton)) s /= 2;
            speed = move.magnitude * s;
            move *= s;
            if (controller.isGrounded && Input.GetKeyDown(jumpButton))
            {
                verticalVelocity = jumpPower;
            }
        }
        if (controller.isGrounded && verticalVelocity < 0) verticalVelocity = -0.5f;
        verticalVelocity += Physics.gravity.y * Time.deltaTime;
        controller.Move((move + Vector3.up * verticalVelocity) * Time.deltaTime);

        if (speed > 0 && controller.isGrounded && Time.time >= nextStep)
        {
            AudioClip step = walkSounds[Random.Range(0, walkSounds.Count)];
            if (audio && step) audio.PlayOneShot(step);
            nextStep = Time.time + stepInterval * moveSpeed / speed;
        }
    }
}
