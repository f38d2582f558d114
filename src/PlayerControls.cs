/*
 * Moves a 2D player with Rigidbody2D forces: Update reads input, moves the camera after the
 * player, changes gravity and handles wall jumps, while FixedUpdate applies the stored horizontal
 * force and ground drag. The ground and wall overlap checks run at the end of Update, so Inputs
 * and WallLogic see the previous frame's results. Start applies the FOV, frame-rate and character
 * settings that MenuController saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    //Player Speed control variables
    public float speed;
    public float jumpForce;
    public float wallJumpForce;
    public float maxSpeed;
    public float dragSpeed;
    public float maxVertSpeed;
    public float x;
    Vector2 velocity;
    Rigidbody2D rb;

    //Components holders are referenced in the control methods
    [Header("GroundCheck")]
    public Transform groundCheckPos;
    public LayerMask ground;
    public bool grounded;

    [Header("WallLogic")]
    public Transform wallCheckLeft;
    public Transform wallCheckRight;
    public bool onWallLeft, onWallRight;
    /// <summary>
    /// Seconds during which input toward the wall just jumped from stays blocked. It is set from
    /// wallJumpMoveDelay and counted down in Update.
    /// </summary>
    private float justLeftWall;
    private float justRightWall;

    public float wallJumpMoveDelay;

    [Header("CameraControls")]
    public Camera cam;
    public float camSpeed;

    [Header("Animations")]
    private SpriteRenderer characterSprite;
    [SerializeField] private Sprite[] sprites = new Sprite[3];

    private PhysicsMaterial2D frictionless;

    private LevelController levelController;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        cam = Camera.main;
        characterSprite = GetComponent<SpriteRenderer>();

        // Zero friction stops the circle collider from gripping walls. Wall sliding is slowed by
        // gravityScale in WallLogic instead.
        frictionless = new PhysicsMaterial2D();
        frictionless.friction = 0;
        frictionless.bounciness = 0;
        GetComponent<CircleCollider2D>().sharedMaterial = frictionless;
        levelController = FindObjectOfType<LevelController>();

        // An unset FOV reads as 0, so any value under 30 is replaced by 45.
        if (PlayerPrefs.GetFloat("FOV") < 30)
        {
            PlayerPrefs.SetFloat("FOV", 45);
        }
        cam.fieldOfView = PlayerPrefs.GetFloat("FOV");

        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = (int)PlayerPrefs.GetFloat("FPS");

        characterSprite.sprite = sprites[PlayerPrefs.GetInt("Character")];
    }

    //Updates the ground and wall checks
    void Update()
    {
        if (justLeftWall > 0)
        {
            justLeftWall -= Time.deltaTime;
        }
        if (justRightWall > 0)
        {
            justRightWall -= Time.deltaTime;
        }

       CameraControls();
       Inputs();
       WallLogic();    
       // The wall checks use the ground layer and the same 0.3 radius as the floor check.
       grounded = Physics2D.OverlapCircle(groundCheckPos.position, 0.3f, ground);
       onWallLeft = Physics2D.OverlapCircle(wallCheckLeft.position, 0.3f, ground);
       onWallRight = Physics2D.OverlapCircle(wallCheckRight.position, 0.3f, ground);
    }

    //This controls all physics movement
    private void FixedUpdate()
    {
        rb.AddForce(velocity * speed);

        // With no input on the ground, drag works against horizontal motion: dragSpeed 2 at
        // velocity.x 5 adds a force of -10. Otherwise, horizontal speeds under 0.2 snap to zero,
        // with or without input.
        if(x == 0 && Mathf.Abs(rb.velocity.x) > 0.2 && grounded)
        {
            rb.AddForce(transform.right * -rb.velocity.x * dragSpeed);
        }
        else if(Mathf.Abs(rb.velocity.x) < 0.2)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
    }

    //Simple camera script to follow player at all times
    private void CameraControls()
    {
        // Each frame the camera closes camSpeed * deltaTime of the gap, about 8 percent at
        // camSpeed 5 and 60 fps, and stays 10 units back on z.
        cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(transform.position.x, transform.position.y, transform.position.z - 10), camSpeed * Time.deltaTime);
    }

    //Uses Rigidbody2d forces to move the player right, left and also jump
    //Has a maximum horizontal speed control with variable gravity which changes based on ground, wall or air
    private void Inputs()
    {
        // The sprite is flipped using last frame's x, which is read before the new input.
        if(x > 0)
        {
            characterSprite.flipX = false;
        }
        if(x < 0)
        {
            characterSprite.flipX = true;
        }

        x = Input.GetAxisRaw("Horizontal");

        // Input toward a wall that is being touched or was just left is cut off, so on the left
        // only values from 0 to 1 remain.
        if (onWallLeft || justLeftWall > 0)
        {
            x = Mathf.Clamp(x, 0, 1f);
            
        }
        else if(onWallRight || justRightWall > 0)
        {
            x = Mathf.Clamp(x, -1f, 0);
        }

        velocity = transform.right * x;

        //Control over the players speed
        if (Mathf.Abs(rb.velocity.x) > maxSpeed)
        {
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxSpeed, maxSpeed), rb.velocity.y);
        }

        if(Mathf.Abs(rb.velocity.y) > maxVertSpeed)
        {
            rb.velocity = new Vector2(rb.velocity.x, Mathf.Clamp(rb.velocity.y, -maxVertSpeed, maxVertSpeed));
        }

        if(grounded)
        {
            rb.gravityScale = 0.5f;

            // Holding Space jumps again whenever the player is grounded. Vertical speed is zeroed
            // first so that every jump gets the same impulse.
            if (Input.GetKey(KeyCode.Space))
            {
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
            }
        }
        
        else
        {
            if (rb.velocity.y >= 0)
            {
                rb.gravityScale = 4;
            }
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = 8;
            }
        }
    }

    //Similar controls to the the basic controls
    //Wall friction is controlling by the gravity being drastically being reduced until the player has moved away from wall
    private void WallLogic()
    {
        if(onWallLeft)
        {
            // Because WallLogic runs after Inputs, this value of 2 replaces the falling gravity of
            // 8 and slows the slide.
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = 2;
            }

            if (Input.GetKeyDown(KeyCode.Space) && !grounded)
            {
                justLeftWall = wallJumpMoveDelay;
                // The impulse points away from the wall and upward; wallJumpForce 10 gives an
                // impulse of (10, 10) along the transform's axes.
                Vector2 jumpDirection = transform.right + transform.up;
                rb.AddForce(jumpDirection * wallJumpForce, ForceMode2D.Impulse);
            }
        }

        if (onWallRight)
        {
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = 2;
            }

            if (Input.GetKeyDown(KeyCode.Space) && !grounded)
            {
               justRightWall = wallJumpMoveDelay;
               Vector2 jumpDirection = transform.right * -1f + transform.up;
               rb.AddForce(jumpDirection * wallJumpForce, ForceMode2D.Impulse);
            }
        }
    }

    public void ResetMaxSpeed()
    {
        StartCoroutine(ResetSpeed());
    }
    IEnumerator ResetSpeed()
    {
        yield return new WaitForSeconds(4);
        // Sets a fixed value of 10, not the speed from before the boost. Each call starts its own
        // 4-second wait.
        maxSpeed = 10;
    }
}
