/*
 * Moves a player from a named horizontal axis. Update reads the axis into hor; FixedUpdate then
 * sets the x velocity, checks the ground, drives the animator, turns the sprite, and keeps the
 * player inside the camera's width. Jumps come from JumpControl or JoystickControl, and both need
 * CanJump and isGrounded.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;
using UnityEngine.EventSystems;


public class PlayerController : MonoBehaviour
{
    public int playerNum;
    public float maxSpeed = 6;
    public float jumpForce = 1000;
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public bool isGrounded;
    public SpriteRenderer spRender;
    public JumpKey jumpKey;
    public Horkey horKey;
    public string[] jumpAud;

    private GameObject Boost;
    private Animator anim;
    private Camera mainCam;
    private float hor;
    private bool canControl;
    private float minX;
    private float maxX;
    private string jumpStr, horStr;

    public bool CanControl
    {
        get { return canControl; }
        set
        {
            if (value == false)
            {
                // Clearing hor stops the player from moving on old input when control returns,
                // before Update reads the axis again.
                hor = 0;
            }
            canControl = value;
        }
    }

    public bool CanJump { get; set; }
    public bool lookingRight { get; set; }
    public Rigidbody2D rb2d { get; set; }

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        mainCam = Camera.main;
        CanControl = true;
        CanJump = true;
        lookingRight = true;
        // The enum value names are used as the ETCInput axis and button names.
        jumpStr = jumpKey.ToString();
        horStr = horKey.ToString();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // A hit faster than 20 units per second spawns a Cloud prefab at the player.
        if (other.relativeVelocity.magnitude > 20f)
        {
            Boost = Instantiate(Resources.Load("Prefabs/Cloud"), transform.position, transform.rotation) as GameObject;
        }
    }
    void Update()
    {
        if (CanControl)
        {
            hor = ETCInput.GetAxis(horStr);
        }
    }

    void JoystickControl(InputDevice inputDevice)
    {
        hor = inputDevice.LeftStick.X;
        // Unlike JumpControl, this path does not check CanControl.
        if (CanJump && inputDevice.Action1.WasPressed && isGrounded)
        {
            rb2d.AddForce(new Vector2(0, jumpForce));
            // The integer Random.Range excludes its upper bound, so any clip index from 0 to
            // Length-1 can be picked.
            AudioManager.Instance.PlayAudio(jumpAud[Random.Range(0, jumpAud.Length)]);
        }
    }

    public void JumpControl()
    {
        if (CanJump)
        {
            if (CanControl && isGrounded)
            {
                rb2d.AddForce(new Vector2(0, jumpForce));
                AudioManager.Instance.PlayAudio(jumpAud[Random.Range(0, jumpAud.Length)]);
            }
        }
    }

    void FixedUpdate()
    {
        if (CanControl)
        {
            // The player counts as grounded if any collider on the whatIsGround layers lies within
            // 0.3 of groundCheck.
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.3f, whatIsGround);
            if (anim.enabled)
            {
                anim.SetFloat("Speed", Mathf.Abs(hor));
                anim.SetBool("IsGrounded", isGrounded);
                anim.SetFloat("vSpeed", rb2d.velocity.y);
                // The sprite turns only when input opposes the facing, so hor at 0 keeps the
                // current facing.
                if (hor > 0 && !lookingRight || hor < 0 && lookingRight)
                    Flip();
            }
            // Only x is set, so gravity and jump impulses on y are kept. hor 0.5 with maxSpeed 6
            // gives 3.
            rb2d.velocity = new Vector2(hor * maxSpeed, rb2d.velocity.y);
        }
        // Clamping runs even without control, so a pushed player still stays on screen.
        ClampPos();
    }

    void ClampPos()
    {
        Vector3 camPos = mainCam.transform.position;
        // The orthographic half-width is size times aspect: size 5 and aspect 1.6 give 8, so a
        // camera at x 10 allows x from 2 to 18.
        float camSizeX = mainCam.orthographicSize * mainCam.aspect;
        minX = camPos.x - camSizeX;
        maxX = camPos.x + camSizeX;
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
    }

    void Flip()
    {
        spRender.flipX = lookingRight;
        lookingRight = !lookingRight;
    }

}
