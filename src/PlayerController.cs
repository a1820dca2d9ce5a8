/*
 * Moves and aims the player each frame while time runs at normal speed. Gravity builds up a
 * vertical velocity that is applied through the CharacterController. Axis input moves along the
 * camera rig's forward and right axes, so controls follow the rotated view, and the body turns to
 * face the point under the mouse on a horizontal plane.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public CharacterController controller;
    public Transform camRig;
    public Camera cam;
    public Transform bulletPoint;

    public float speed = 6f;
    public float turnSmoothTime = 0.1f;
    float turnSmoothVelocity;

    public float gravity = -9.81f;
    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;

    Vector3 velocity;
    bool isGrounded;
    public Vector3 newPosition;
    public float movementSpeed;
    public float movementTime;

    public Vector3 mousePos;

    void Start()
    {

    }

    void Update()
    {
        if(Time.timeScale == 1f) 
        {
            PlayerRotation();
            isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

            if (isGrounded && velocity.y < 0)
            {
                // A small negative value rather than 0 keeps pushing the controller down onto the
                // ground.
                velocity.y = -2f;
            }

            velocity.y += gravity * Time.deltaTime;

            controller.Move(velocity * Time.deltaTime);

            float horizontal = Input.GetAxisRaw("Horizontal");
            float vertical = Input.GetAxisRaw("Vertical");
            Vector3 camForward = camRig.transform.forward;
            Vector3 camRight = camRig.transform.right;

            Vector3 forwardRelativeVerticalInput = camForward * vertical;
            Vector3 rightRelativeHorizontalInput = camRight * horizontal;

            Vector3 moveDir = forwardRelativeVerticalInput + rightRelativeHorizontalInput;
            // This is only a deadzone test; moveDir is normalized separately, so diagonal input is
            // no faster than straight input.
            Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;


            if (direction.magnitude >= 0.1f)
            {
                controller.Move(moveDir.normalized * speed * Time.deltaTime);
            }
        }
    }

    public void PlayerRotation()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Plane(up, -y) holds the points at bulletPoint's height, so the mouse ray is met at
        // muzzle level.
        Plane plane = new Plane(Vector3.up, -bulletPoint.transform.position.y); // ground plane

        float distance;
        if (plane.Raycast(ray, out distance))
        {
            Vector3 target = ray.GetPoint(distance) - transform.position;
            // Atan2(x, z) gives a yaw of 0 along +z: a target at (1, 0, 1) gives 45 degrees.
            float angle = Mathf.Atan2(target.x, target.z) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
        }
    }

    private float AngleBetweenTwoPoints(Vector3 a, Vector3 b)
    {
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg;
    }
}
