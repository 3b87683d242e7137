using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles movement, jumping, gravity pads, death and respawn, the victory portal, and the
/// screen-by-screen camera.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public float speed;
    public SpriteRenderer sr;
    public Animator anim;
    public Animator transitionAnim;


    private float moveInput = 0f;
    float boostforceX = 10f;
    float boostforceY = 10f;
    /// <summary>
    /// Start resets jumpForceY to 13, but the down pad sets it to 12, so the first normal jump is
    /// stronger than later ones.
    /// </summary>
    float jumpForceY = 13f;
    float jumpForceX = 13f;


    Rigidbody2D rb; //rigidbody 2d (baisc consts and var initialisations)
    bool isGrounded; //boolean to detect if the player is on the ground
    public Transform groundCheck; //where the ground check will occur
    public float checkRadius; //the length of the ray
    public LayerMask whatIsGround; //the layermask, it will only activate if you run into a ground object, not any other collider

    //camera

    public Camera mainCam; //camera object game object initalisation (the position of the player might change after script is ran)
    private bool isCamFlipped;
    /// <summary>
    /// True when a side pad has made gravity horizontal, so walking uses velocity.y and jumping
    /// uses velocity.x.
    /// </summary>
    private bool usingX = false; //check if we are using our x or y axis in the current situation for the ground detection
    public float movementTime = 0.05f; //how quickly the camera moves between frames when we rotate
    public float rotationSpeed = 50f; //how quickly the camera moves arround
    public float totalTime = 2f; //how long the camera movement will stop everything for

    [SerializeField]
    private Transform targetUp;
    [SerializeField]
    private Transform targetDown;
    [SerializeField]
    private Transform targetLeft;
    [SerializeField]
    private Transform targetRight;

    bool zoomOut;
    bool zoomIn;

    bool rotateUp;
    bool rotateDown;
    bool rotateLeft;
    bool rotateRight;


    //end camera


    public Vector3 startpos; //checkpoint variable
    public float addwaitTime; //sets wait time for coroutine, usually 0


    public bool playerDied;
    bool stopEverything; //stops all movemnet and input if a trigger is activated for stopping. this is only used in the trigger for the victory portal
    float originalSize; //initialised in start

    public AudioSource playerAudio; //initialised just like mainCam, it manages all audio effects with a single gameObject.
    public AudioClip footstep; //the steps effect


    public string sceneName;
    bool touchedPad;


    //for creation of highscore table in end of game.
    public int numDeaths; //this variable just keeps track of the player deaths, is used in the highscore prog in the general data script.
    /// <summary>
    /// Runs in scaled time, so it stops while the game is paused.
    /// </summary>
    public float timeToFinish; //keeps a timer of how long the player has played

    /// <summary>
    /// Also called by playerKilled to respawn; startpos is then overwritten with the current
    /// position, which has already been set to the checkpoint.
    /// </summary>
    void Start()
    {
        usingX = false;
        isCamFlipped = false;

        rb = GetComponent<Rigidbody2D>(); //gets the players's rigidbody2d componennt

        anim.SetBool("isJumping", false);
        anim.SetBool("isWalking", false);

        rb.velocity = new Vector3(0, 0, 0); //movement includes all the basic vars that are changed throughout the script.(so that if it gets reset it goes back to 0)
        moveInput = 0f;
        startpos = transform.position;
        addwaitTime = 0f;
        stopEverything = false;
        playerDied = false;
        sr.flipX = false;

        // Physics2D.gravity is global, so this resets gravity for every body in the scene, not
        // just the player.
        Physics2D.gravity = new Vector2(0f, -9.81f); //physics reference to gravity manual vector(this gets changed when the gravity pad is bounced on)
        jumpForceY = 13f;

        boostforceX = 10f;
        isCamFlipped = false;
        usingX = false;
        anim.SetBool("isFlipped", false);
        mainCam.transform.eulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        touchedPad = false;
        // originalSize is recorded on every respawn, not only the first time.
        originalSize = mainCam.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        timeToFinish += Time.deltaTime;
        // Runs every frame once set, and nothing here clears it, so after the first death or the
        // portal the player's velocity and gravity stay at zero.
        if (touchedPad)
        {
            anim.SetFloat("Speed", 0f);
            anim.SetBool("isWalking", false);
            anim.SetBool("isJumping", false);
            Physics2D.gravity = new Vector2(0, 0);
            rb.velocity = new Vector2(0, 0);
        }
        if (!stopEverything)
        {

            if (!usingX) //if we are not using our x axis to visually rotate (it will rotate across both next to each other, but the sprite will stay the same)
            {
                // A dead band of -1 to 1 keeps the walk animation from flickering when the player
                // is pushed against a wall.
                if (rb.velocity.x < 1f && rb.velocity.x > -1f)
                { //if velocity is not changing at all, stop walk. the reason its an inequality is because theres a resistance on the velocity so sometimes the game thinks im still trying to move when i hit a barrier.
                    anim.SetBool("isWalking", false);
                }
                if (rb.velocity.x >= 1f || rb.velocity.x <= -1f)
                { //walk animation 
                    anim.SetBool("isWalking", true);
                }
            }
            else if (usingX) //if were using Y
            {
                if (rb.velocity.y < 1f && rb.velocity.y > -1f)
                { //same previous walk boolean, just up and down animation this time
                    anim.SetBool("isWalking", false);
                }
                if (rb.velocity.y >= 1f || rb.velocity.y <= -1f)
                {
                    anim.SetBool("isWalking", true);
                }
            }


            if (!isGrounded) //if were not on the ground
            {
                anim.SetBool("isJumping", true);
            }
            else if (isGrounded) //if were on the ground
            {
                anim.SetBool("isJumping", false);
            }

            // The E key only prints in normal gravity; in sideways gravity it launches the player.
            if (Input.GetKeyDown(KeyCode.E) && !isGrounded && !usingX) //prints the horizontal velocity mid-air
            {
                print(rb.velocity.x);
            }

            else if (Input.GetKeyDown(KeyCode.E) && !isGrounded && usingX)
            {
                rb.velocity = Vector2.up * jumpForceX; //press once to boost forwards
            }


            if (Input.GetKeyDown(KeyCode.Space) && isGrounded && !usingX)
            {
                rb.velocity = Vector2.up * jumpForceY; //press to jump. you have to face the last direction your walked in in your game to jump (this also checks for ground and basically just sets velocity to an upwards vector)
                // Returns early and skips the rest of Update, which comes after the jump anyway.
                return;
            }
            else if (Input.GetKeyDown(KeyCode.Space) && isGrounded && usingX)
            {
                // In sideways gravity a jump pushes along x, with the sign set by the last side
                // pad (12 or -12).
                rb.velocity = Vector2.right * jumpForceX;
            }
        }
    }

    void FixedUpdate()
    {
        if (touchedPad)
        {
            anim.SetFloat("Speed", 0f);
            anim.SetBool("isWalking", false);
            anim.SetBool("isJumping", false);
            Physics2D.gravity = new Vector2(0, 0);
            rb.velocity = new Vector2(0, 0);
        }

        if (!stopEverything)
        {
            // The ground check and input only run while not stopped, so isGrounded keeps its last
            // value after the portal.
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround); //ground check
            if (isCamFlipped)
            { //if the camera is upside down, invert the controls
                moveInput = -Input.GetAxis("Horizontal");
            }
            else { moveInput = Input.GetAxis("Horizontal"); }


            if (!usingX) //calcuates the movement and the direction the sprite walks in. the speed is just determined as you want and the time.deltatime is just to make it framrate independant
            {
                // Multiplying by fixed deltaTime (0.02 by default) means speed must be about 50
                // times the units per second wanted.
                rb.velocity = new Vector2(moveInput * speed * Time.deltaTime, rb.velocity.y); //the left right position is dependant on the x axis
                anim.SetFloat("Speed", rb.velocity.x); //and the sprite is dependant on the side we are walking in.
            }
            else if (usingX) //same concept, except for x and y. (makes it not ''slide'' into the ground)
            {

                rb.velocity = new Vector2(rb.velocity.x, moveInput * speed * Time.deltaTime);

                anim.SetFloat("Speed", rb.velocity.y);

            }


            if (moveInput > 0) //sets the sprite to the new direction were facing in if the direction has changed.
            {
                sr.flipX = false;
                // With the isFlipped animator flag set, the facing is reversed to match the
                // rotated body.
                if (anim.GetBool("isFlipped") == true)
                {
                    sr.flipX = true;
                }
            }
            else if (moveInput < 0)
            {

                sr.flipX = true;
                if (anim.GetBool("isFlipped") == true && anim.GetFloat("Speed") < 0)
                {
                    sr.flipX = false;
                }
            }
        }


        // Orthographic size is half the height, so a size of 5 and a 16:9 aspect give a 10 by
        // about 17.8 unit view.
        float camHeight = mainCam.orthographicSize * 2; //calculate height of camera
        float camWidth = camHeight * mainCam.aspect;

        // Moves the camera one screen width once the player passes the edge, giving a
        // screen-by-screen view.
        if (transform.position.x > mainCam.transform.position.x + camWidth / 2)
        {
            mainCam.transform.position = new Vector3(mainCam.transform.position.x + camWidth, mainCam.transform.position.y, -10); //if the player is fully off the screen to the right, move the camera to the right rhe size of its orthogonal size.
            return;
        }
        if (transform.position.x < mainCam.transform.position.x - camWidth / 2)
        {
            mainCam.transform.position = new Vector3(mainCam.transform.position.x - camWidth, mainCam.transform.position.y, -10); //if the player is fully off the screen to the left, move the camera to the left rhe size of its orthogonal size.
            return;
        }
        // Vertical moves trigger at height/2.5 and step by height/1.3; with a height of 10 that is
        // past 4 units and a step of about 7.7, so the screens overlap.
        if (transform.position.y > mainCam.transform.position.y + camHeight / 2.5f) //if the player is fully off the screen to upwards, move the camera upwards the size of its orthogonal size.
        {
            mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y + camHeight / 1.3f, -10);
            return;
        }
        if (transform.position.y < mainCam.transform.position.y - camHeight / 2.5f) //etc etc.
        {
            mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y - camHeight / 1.3f, -10);

        }

    }

    /// <summary>
    /// Each gravity pad sets global gravity, the jump direction, control inversion and the body
    /// rotation all together, and these must stay consistent.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) //custom made detect collision
    {
        if (collision.gameObject.tag == "GravityPadUp")
        {
            Physics2D.gravity = new Vector2(0, 9.81f); //reverse the gravity on touch with all these touches, turn the player upside down too by rotating his object 180 degrees
            jumpForceY = -12f;
            isCamFlipped = false; //camera controls turn back to normal.
            usingX = false;
            anim.SetBool("isFlipped", true);
            gameObject.transform.eulerAngles = new Vector3(0, 0, 180); //rotation
        }
        if (collision.gameObject.tag == "GravityPadRight")
        {
            Physics2D.gravity = new Vector2(9.81f, 0);
            usingX = true;
            jumpForceX = -12f; //same with  x now
            isCamFlipped = false;
            anim.SetBool("isFlipped", false);
            gameObject.transform.eulerAngles = new Vector3(0, 0, 90); //rotation again
        }
        if (collision.gameObject.tag == "GravityPadLeft")
        {
            Physics2D.gravity = new Vector2(-9.81f, 0);
            usingX = true;
            jumpForceX = 12f;
            isCamFlipped = true;  //camera controls are opposite in order for it to not feel clumsy.
            anim.SetBool("isFlipped", true);
            gameObject.transform.eulerAngles = new Vector3(0, 0, -90);
        }
        if (collision.gameObject.tag == "GravityPadDown")
        {
            Physics2D.gravity = new Vector2(0, -9.81f);
            jumpForceY = 12f;
            isCamFlipped = false;
            usingX = false;
            anim.SetBool("isFlipped", false);
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0); //just resetting everything back to normal
        }
        // playerDied stops repeated hits during the death delay from counting more than one death.
        if (collision.gameObject.tag == "Spike" && !playerDied) //spike tag collision
        {
            playerDied = true;
            anim.SetTrigger("isKilled"); //play death animation
            StartCoroutine(playerKilled()); //put efforts into the coroutine
            numDeaths += 1; //increases death count, this is placed on all enemies and obstacles
        }
        if (collision.gameObject.tag == "Enemy" && !playerDied)
        {
            playerDied = true;
            anim.SetTrigger("isKilled");
            StartCoroutine(playerKilled());
            numDeaths += 1;
        }
        if (collision.gameObject.tag == "VictoryPortal")
        {
            stopEverything = true; //stops everything
            // Reuses the pad freeze, which zeros gravity and velocity every frame until the scene
            // changes.
            touchedPad = true; //sets the gravity to stop everything
            StartCoroutine(victoryAchieve()); //the coroutine for moving into the next scene
        }
    }
    IEnumerator victoryAchieve()
    {
        transitionAnim.SetTrigger("end"); //starts animation, runs until loadscene is finished.
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(sceneName);
    }
    IEnumerator playerKilled()
    {
        // Movement and input continue during this 0.5-second wait, since stopEverything is not
        // set.
        yield return new WaitForSeconds(0.5f); //this wait time is for the death animation
        transform.position = startpos; //resets position to the last slice of key your collected
        rb.velocity = new Vector3(0, 0, 0); //velocity back to 0
        // Set just before Start, which clears it again, so it has no lasting effect here.
        touchedPad = true;
        Start();//resets everything.
    }
}
