/*
 * First-person controller. Each frame it reads the pause key. While the cursor is hidden it also
 * turns the body and camera from the mouse, adjusts crouch height, and then moves the player.
 * Movement goes either through the CharacterController with gravity and jumping, or in noclip by
 * shifting the transform along the camera's view. Velocity persists in currentVelocity and eases
 * toward the requested velocity at a rate set by friction. Pause goes through CursorManager, so
 * shared cursor visibility gates all input here.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    [Header("Settings")]
    [Tooltip("Higher values if you GOTTA GO FAST!")]
    public float movementSpeed = 6;
    [Tooltip("Sprint speed. Set to something lower than movement speed to sneak around")]
    public float sprintSpeed = 10;
    [Tooltip("Lower values make the floor seem slippery (0 or less disables)")]
    public float friction = 25;
    [Tooltip("Lower values requires you to buy a larger mousepad")]
    public float mouseSens = 2;
    [Tooltip("Lower values give a cinematic feeling (0 or less disables)")]
    public float mouseSmoothing = 0.05f;
    [Tooltip("How much force will the player jump with")]
    public float jumpForce = 10;
    [Tooltip("Influences how fast the player falls")]
    public float playerMass = 0.05f;
    [Tooltip("If enabled, the player will automatically lose momentum if he releases movement keys while in air")]
    public bool airbrakes = true;
    [Range(0.0f, 1.0f)]
    [Tooltip("How much control does the player have while in the air")]
    public float aerialControl = 0.5f;
    [Tooltip("Press to toggle pause")]
    public KeyCode jumpKey = KeyCode.Space;

    [Header("Air")]
    public AudioClip jumpSound;

    [Header("Crouch")]
    [Range(0.0f, 1.0f)]
    [Tooltip("Height multiplier when crouching. This is a percentage of your standing height.")]
    public float crouchHeightMult = 0.5f;
    [Tooltip("Speed of crouching")]
    public float crouchSpeed = 3;
    [Tooltip("Speed of sprinting while crouching. Or crouching while sprinting")]
    public float crouchSprintSpeed = 5;
    [Tooltip("Press to toggle pause")]
    public KeyCode crouchKey = KeyCode.LeftControl;

    [Header("Keymapping")]
    [Tooltip("Press to toggle flying around like a ghost. Set to 'None' to disable")]
    public KeyCode noclipKey = KeyCode.V;
    [Tooltip("Press to toggle pause")]
    public KeyCode pauseKey = KeyCode.Escape;

    [HideInInspector] public bool isPaused;
    [HideInInspector] public bool isCrouching; // For settings objects to peek at

    /// <summary>
    /// World units per second, kept between frames: horizontal parts ease toward input, and y
    /// gathers gravity while airborne.
    /// </summary>
    private Vector3 currentVelocity;
    /// <summary>
    /// x is target yaw and y target pitch in degrees, summed from raw mouse axes and approached by
    /// the transforms in MouseControls.
    /// </summary>
    private Vector2 targetMousePos;

    private CharacterController controller;
    private Camera cam;

    private bool noclip_on = false;
    private float playerHeight;
    private float camHeight;
    /// <summary>
    /// Camera blend for crouching: 1 is standing camera height, 0 fully crouched.
    /// </summary>
    private float crouch_t = 1;

    private AudioSource _audiosource;
    /// <summary>
    /// Fetched on first use and cached; only a jump needs it.
    /// </summary>
    private AudioSource audioSource => _audiosource ? _audiosource : _audiosource = GetComponent<AudioSource>();

    private void Awake() {
        instance = this;

        controller = GetComponent<CharacterController>();
        playerHeight = controller.height;
        cam = GetComponentInChildren<Camera>();
        if (cam == null) {
            Debug.LogError("You need to place a camera as child of the player GameObject");
            enabled = false;
        } else {
            camHeight = cam.transform.localPosition.y;
        }

        // Same cap Crouch applies, since a capsule cannot be shorter than its diameter.
        if (playerHeight * crouchHeightMult < controller.radius * 2) {
            Debug.LogWarning("Player crouch height (" + playerHeight*crouchHeightMult + ") lower than double radius (" + controller.radius*2 + ") in CharacterController. Crouching will be capped. Consider decreasing player radius in Character Controller to fix.");
        }

        // Seeds the yaw target with the current facing so the first frame does not snap the player
        // to yaw zero.
        targetMousePos.x = transform.rotation.eulerAngles.y;

        // Nobody holds the cursor at the start, so CursorManager hides and locks it here.
        TogglePause(false);
    }

	void Update () {
        if (Input.GetKeyDown(pauseKey))
            TogglePause();

        // The cursor shows whenever any CursorManager user is registered, such as pause or an open
        // window, so look and movement input halt then.
        if (!Cursor.visible)
        {
            if (Input.GetKeyDown(noclipKey))
                ToggleNoclip();

            MouseControls();
            Crouch();

            if (noclip_on)
                NoclipControls();
            else
                MovementControls();
        }
    }

    private void Crouch() {
        // Crouch state and height only change on the ground; in the air the last height is kept.
        if (!controller.isGrounded)
            return;

        float newPlayerHeight = playerHeight * crouchHeightMult;
        if (newPlayerHeight < controller.radius * 2)
            newPlayerHeight = controller.radius * 2;

        isCrouching = Input.GetKey(crouchKey);

        if (isCrouching) {
            controller.height = newPlayerHeight;
            // Lowers the capsule centre by half the height lost so the feet stay put: height 2 at
            // multiplier 0.5 gives height 1 and centre y -0.5.
            controller.center = new Vector3(0, -(playerHeight - newPlayerHeight) / 2, 0);

            if (crouch_t > 0) {
                // Moves 4 per second, so a full camera transition takes a quarter second.
                crouch_t = Mathf.Clamp01(crouch_t - Time.deltaTime * 4);
                // Eases from the crouched camera height at 0 to the standing one at 1; standing
                // camera 0.8 with height 2 crouching to 1 gives -0.2 when fully down.
                float newCamHeight = AnimationCurve.EaseInOut(0, camHeight - (playerHeight - newPlayerHeight), 1, camHeight).Evaluate(crouch_t);
                cam.transform.localPosition = new Vector3(0, newCamHeight, 0);
            }
        } else {
            controller.height = playerHeight;
            controller.center = Vector3.zero;
            if (crouch_t < 1) {
                crouch_t = Mathf.Clamp01(crouch_t + Time.deltaTime * 4);
                float newCamHeight = AnimationCurve.EaseInOut(0, camHeight - (playerHeight - newPlayerHeight), 1, camHeight).Evaluate(crouch_t);
                cam.transform.localPosition = new Vector3(0, newCamHeight, 0);
            }
        }
    }

    private void MouseControls() {
        targetMousePos.x += Input.GetAxisRaw("Mouse X") * mouseSens;
        targetMousePos.y -= Input.GetAxisRaw("Mouse Y") * mouseSens;
        // Pitch stops at straight up or down; yaw wraps by 360 past either bound, which keeps it
        // small without changing facing.
        targetMousePos.y = Mathf.Clamp(targetMousePos.y, -90, 90);

        if (targetMousePos.x > 360)
            targetMousePos.x -= 360;

        if (targetMousePos.x < -360)
            targetMousePos.x += 360;

        if (mouseSmoothing > 0) {
            // Per-frame blend is deltaTime / mouseSmoothing: 0.05 at 60 fps covers a third of the
            // remaining angle each frame, and values over 1 snap straight to the target.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, targetMousePos.x, 0), 1 / mouseSmoothing * Time.deltaTime);
            cam.transform.localRotation = Quaternion.Lerp(cam.transform.localRotation, Quaternion.Euler(targetMousePos.y, 0, 0), 1 / mouseSmoothing * Time.deltaTime);
        } else {
            transform.rotation = Quaternion.Euler(0, targetMousePos.x, 0);
            cam.transform.localRotation = Quaternion.Euler(targetMousePos.y, 0, 0);
        }
    }

    private void NoclipControls() {
        Vector3 controlVector = GetControlVector(); // Normalized
        // Uses camera rotation, so looking up and pressing forward flies upward.
        controlVector = cam.transform.rotation * controlVector;
        controlVector *= Input.GetKey(KeyCode.LeftShift) ? sprintSpeed : movementSpeed;

        // friction acts as acceleration in units per second squared: from rest to speed 6 at
        // friction 25 takes 0.24 s.
        if (friction > 0)
            currentVelocity = Vector3.MoveTowards(currentVelocity, controlVector, friction * Time.deltaTime);
        else
            currentVelocity = controlVector;

        // Moves the transform directly; with the controller disabled in noclip, collisions are
        // ignored.
        transform.position += currentVelocity * Time.deltaTime;
    }

    private void MovementControls() {
        Vector3 controlVector = GetControlVector(); // Normalized
        controlVector = transform.rotation * controlVector;
        if (isCrouching)
            controlVector *= Input.GetKey(KeyCode.LeftShift) ? crouchSprintSpeed : crouchSpeed;
        else
            controlVector *= Input.GetKey(KeyCode.LeftShift) ? sprintSpeed : movementSpeed;

        if (controller.isGrounded) {
            if (Input.GetKeyDown(jumpKey)) {
                currentVelocity.y += jumpForce;
                audioSource.PlayOneShot(jumpSound);
                if (friction > 0)
                    currentVelocity = Vector3.MoveTowards(currentVelocity, controlVector, friction * Time.deltaTime);
                else
                    currentVelocity = controlVector;
                // MoveTowards pulls y toward the flat input's zero, so the jump speed is set again
                // before moving.
                currentVelocity.y = jumpForce;
                controller.Move(currentVelocity * Time.deltaTime);
            } else {
                if (friction > 0)
                    currentVelocity = Vector3.MoveTowards(currentVelocity, controlVector, friction * Time.deltaTime);
                else
                    currentVelocity = controlVector;
                // Horizontal move plus a small fixed downward push keeps the controller touching
                // the ground so isGrounded stays true next frame.
                controller.Move(new Vector3(currentVelocity.x * Time.deltaTime, -0.05f, currentVelocity.z * Time.deltaTime)); // Weird if CharacterController thinks it's not grounded
            }
        } else { // In air
            // Gravity scaled by playerMass: with gravity -9.81 and mass 0.05, fall speed grows
            // about 0.49 per second.
            currentVelocity += Physics.gravity * playerMass * Time.deltaTime;

            // With airbrakes off and no keys held, horizontal momentum is kept.
            if (airbrakes || controlVector != Vector3.zero) { // Slow down in the air
                // Saved and restored so air steering only changes horizontal speed.
                float y_orig = currentVelocity.y;
                if (friction > 0)
                    currentVelocity = Vector3.MoveTowards(currentVelocity, controlVector, aerialControl * friction * Time.deltaTime);
                else
                    currentVelocity = Vector3.MoveTowards(currentVelocity, controlVector, aerialControl * Time.deltaTime);
                currentVelocity.y = y_orig;
            }
            controller.Move(currentVelocity * Time.deltaTime);
        }
    }

    private Vector3 GetControlVector() {
        Vector3 controlVector = Vector3.zero;
        if (Input.GetKey(KeyCode.W)) controlVector += Vector3.forward;
        if (Input.GetKey(KeyCode.A)) controlVector += Vector3.left;
        if (Input.GetKey(KeyCode.S)) controlVector += Vector3.back;
        if (Input.GetKey(KeyCode.D)) controlVector += Vector3.right;

        // Normalised so diagonals are no faster than one key; opposite keys cancel to zero, which
        // stays zero.
        controlVector.Normalize();
        return controlVector;
    }

    public void ToggleNoclip() {
        ToggleNoclip(!noclip_on);
    }

    public void ToggleNoclip(bool on) {
        noclip_on = on;
        // Turning the controller off in noclip keeps it from blocking the direct transform moves.
        controller.enabled = !on;
    }

    public void TogglePause() {
        TogglePause(!isPaused);
    }

    /// <summary>
    /// Pausing registers this controller with CursorManager, which shows the cursor and so stops
    /// Update's input handling.
    /// </summary>
    public void TogglePause(bool on) {
        isPaused = on;
        if (on)
            CursorManager.AddUser(this);
        else
            CursorManager.RemoveUser(this);
    }
    
}
