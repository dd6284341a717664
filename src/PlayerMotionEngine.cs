using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using VRTK;

public class PlayerMotionEngine : MonoBehaviour
{
    [Header("Walking Variables")]
    public float walkSpeed;
    public float runSpeed;

    [Header("Head Rotation Variables")]
    public float headRSpeed;

    float pitch;
    float yaw;

    Rigidbody r;

    float initialHeight;

    // _____________________________________________________________________________________________________________//

    private void FixedUpdate()
    {
        // Checks for keyboard input and cache's it in a single Vector3//
        Vector3 fakeVelocityLeft = Input.GetKey("a") ? transform.right * 1 : Vector3.zero;
        Vector3 fakeVelocityRight = Input.GetKey("d") ? transform.right * -1 : Vector3.zero;
        Vector3 fakeVelocityForward = Input.GetKey("w") ? transform.forward * -1 : Vector3.zero;
        Vector3 fakeVelocityBack = Input.GetKey("s") ? transform.forward * 1 : Vector3.zero;

        Vector3 newPosition;

        // Shift chooses runSpeed over walkSpeed. Opposing keys cancel out, and diagonal moves are
        // about 1.41 times faster because the summed vector is not normalised.
        if(Input.GetKey(KeyCode.LeftShift))
        {
            // Multiply run speed for player translation//
            newPosition = transform.localPosition + (fakeVelocityLeft + fakeVelocityRight + fakeVelocityForward + fakeVelocityBack) * runSpeed * Time.deltaTime;
        }
        else
        {
            // Multiply walk speed for player translation//
            newPosition = transform.localPosition + (fakeVelocityLeft + fakeVelocityRight + fakeVelocityForward + fakeVelocityBack) * walkSpeed * Time.deltaTime;
        }

        // Maintaining a constant local height for player//
        newPosition.y = initialHeight;
        transform.localPosition = newPosition;
    }

    /// <summary>
    /// The local Y at start becomes the fixed height that every movement step restores.
    /// </summary>
    void Start()
    {
        // Caching Important Player Variables//
        initialHeight = transform.localPosition.y;

        // Caching Important Player Components//
        r = GetComponent<Rigidbody>();
    }

    // _____________________________________________________________________________________________________________//
    // Update is called once per frame

    void Update()
    {
        // Mouse deltas and key presses come once a frame, so they are read here, not in FixedUpdate.
        // Mouse X turns around local Y (negated) and mouse Y tilts around X. Only the tilt is
        // clamped, to between -75 and 75 degrees.
        yaw += headRSpeed * Input.GetAxis("Input_Axis_Mouse_X");
        pitch += headRSpeed * Input.GetAxis("Input_Axis_Mouse_Y");

        // consrtraining head camera rot vertically//
        if(pitch > 75)
        {
            pitch = 75;
        }
        else if(pitch <-75)
        {
            pitch = -75;
        }

        // changing local euler angles//
        transform.localEulerAngles = new Vector3(pitch, -yaw, 0f);

        // for Mouse Cursor Lock and other debuggs//
        if (Input.GetKeyDown(KeyCode.Escape) || !Application.isFocused)
        {
            // Escape or lost focus unlocks the cursor and skips the Space relock check for this
            // frame.
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            return;
        }


        if (Input.GetKeyDown(KeyCode.Space) && Application.isFocused)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }

    }
}
