using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the cable robot: it moves only on its turn and only while powered by the power source or
/// shared solar energy.
/// </summary>
public class cableRobotMovement : MonoBehaviour
{

    [Header("Bools")]    
    ///<sumarry> working refers to if this robot has power</sumarry>
    public bool working = false; // is this robot on?
    public bool robotEnergy = false; // is the other robot up?
    public bool robotTurn = false; // is it this robot's turn?
    public bool isOn = false; // is it on (working or powered by other)?
    public bool canJump = false;
    public bool canJump2 = false;
    // ^ these are defaulted to false and changed throughout the code

    [Space(10)]
    [Header("Movement Details")]
    public Vector3 movement;
    public float speed; // how fast you would like the robot to move
    public float jumpForce; // distance traveled on the y axis

    [Space(10)]
    [Header("Assign by hand")]
    public Material lit;
    public Material unlit;
    /// <summary>
    /// the powerval is the particle system, the sprite renderer is its color
    public SpriteRenderer powersp;
    /// <summary>
    /// aura's the script that houses the "auras" or indicators of red or blue,
    /// the other sprite renderers are their color
    /// </summary>
    public SpriteRenderer aurasp;

    [Space(10)]
    [Header("Assigned Automatically")]
    // variables for the turn handler
    public GameObject turnHandler;
    public GameObject body;
    public GameObject head;
    public TurnHandler turnHandlerScript;

    // the other robot's gameobject
    public GameObject otherRobot;
    // the other robot's script
    public solarRobotMovement sm; 

    // these variables assign the line between the robots
    public LineRenderer cabo;
    public Animator animBody;
    public Animator animHead;
    public SpriteRenderer sbody;
    public SpriteRenderer shead;

    // layermask is only assigned to see if robot is grounded to even jump
    public LayerMask lM;
    public LayerMask lM2;

    public RaycastHit2D hit;
    public RaycastHit2D hit2;

    public Rigidbody2D rb;

    [Space(10)]
    [Header("Assigned Automatically")]
    public GameObject AudioManager;
    public audioManager playAudio;
    public AudioClip jump;
    public AudioSource lightFade;
    public AudioSource lightLoop;
    public bool isPlaying = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // These lookups rely on exact object names in the scene; a missing name fails here on
        // startup.
        turnHandler = GameObject.Find("TurnHandler");
        turnHandlerScript = turnHandler.GetComponent<TurnHandler>();
        otherRobot = GameObject.Find("SolarRobot");
        sm = otherRobot.GetComponent<solarRobotMovement>();
        cabo = GetComponent<LineRenderer>();
        // "body" and "head" are found scene-wide, so only one object in the scene may carry each
        // name.
        body = GameObject.Find("body");
        animBody = body.GetComponent<Animator>();
        head = GameObject.Find("head");
        animHead = head.GetComponent<Animator>();
        sbody = body.GetComponent<SpriteRenderer>();
        shead = head.GetComponent<SpriteRenderer>();
        AudioManager = GameObject.Find("AudioManager");
        playAudio = AudioManager.GetComponent<audioManager>();

    }

    // Update is called once per frame
    void Update()
    {
        // safety check for jumping (each robot casts a ray under the robot)
        hit = Physics2D.Raycast(transform.position, Vector2.down, 3, lM);

        if(hit)
        {
            canJump = true;
        } else
        {
            canJump = false;
        }

        hit2 = Physics2D.Raycast(transform.position, Vector2.down, 3, lM2);

        if(hit2)
        {
            canJump2 = true;
        } else
        {
            canJump2 = false;
        }

        // check whose turn it is
        robotTurn = turnHandlerScript.robotTurn;

        // set movement variables
        movement.x = Input.GetAxisRaw("Horizontal");

        // playfadeIn and playfadeOut guard with isPlaying, so calling them every frame starts or
        // stops the loop only on a change.
        if (working == true)
        {
            playfadeIn();
        }

        if (working == false)
        {
            playfadeOut();
        }

        // ^
        if (robotEnergy == false)
        {
            cabo.enabled = false;
        }

        // With neither its own power nor shared energy the robot counts as off; restartLevel reads
        // isOn to spot a stall.
        if (!working && !robotEnergy)
        {
            animHead.SetBool("died", true);
            isOn = false;
        }

        // The 0.1 dead zone stops the run animation on tiny axis values.
        if ((movement.x < .1f && movement.x > -.1f) || (!working && !robotEnergy))
        {
            animBody.SetBool("run", false);
        }

        // is the robot working currently (have energy?)
        if (working == true || robotEnergy == true && sm.working == true)
        {
            animHead.SetBool("died", false);
            isOn = true;
            // if it is the other robot's turn work
            if (robotTurn == false)
            {
                if (robotEnergy == true) // if the robot is on, show bar and set its position
                {
                    cabo.enabled = true;
                    // Both cable ends drop 0.75 below each robot's pivot.
                    cabo.SetPosition(0, transform.position - new Vector3(0f, 0.75f));
                    cabo.SetPosition(1, otherRobot.transform.position - new Vector3(0f, 0.75f));
                }

                else if (sm.robotEnergy)
                {
                    cabo.enabled = true;
                    cabo.SetPosition(0, transform.position - new Vector3(0f, 0.75f));
                    cabo.SetPosition(1, otherRobot.transform.position - new Vector3(0f, 0.75f));
                }

                // are you working for sure?
                if (working == true || robotEnergy == true && sm.working == true)
                {
                    if (Input.GetKeyDown(KeyCode.Space)) // jump!
                    {
                        if (canJump == true)
                        {
                            rb.AddForce(new Vector3(0, jumpForce), ForceMode2D.Impulse);
                            playAudio.playSound(jump);

                        }
                        else if (canJump2 == true)
                        {
                            rb.AddForce(new Vector3(0, jumpForce), ForceMode2D.Impulse);
                            playAudio.playSound(jump);
                        }
                    }
                    // ^

                    if (movement.x > 0.1)// assign the correct animation
                    {
                        animBody.SetBool("run", true);
                        // Scale 15 matches this robot's sprite size; a negative x mirrors it to
                        // face left.
                        head.transform.localScale = new Vector3(15, 15, 1);
                        body.transform.localScale = new Vector3(15, 15, 1);
                    }

                    // Any negative value faces left, while facing right needs more than 0.1.
                    if (movement.x < 0)
                    {
                        animBody.SetBool("run", true);
                        head.transform.localScale = new Vector3(-15, 15, 1);
                        body.transform.localScale = new Vector3(-15, 15, 1);
                    }

                    animHead.SetBool("died", false);
                    // Scaling by deltaTime keeps speed the same across frame rates; movement.x is
                    // read fresh from input each frame.
                    movement = movement * speed * Time.deltaTime; // movement speed also affected by time (adjust to device)
                    transform.position += new Vector3(movement.x, 0, 0); //motion of actual object

                }
            }
        }

        // if it's not that robot's turn, don't show cable
        if (robotTurn == true)
        {
            cabo.enabled = false;
        }

        // if it's ON (or co-oped), flip lit and unlit
        if (isOn == true)
        {
            shead.material = unlit;
            sbody.material = unlit;
            powersp.enabled = true;
            aurasp.enabled = true;
        }

        if (isOn == false)
        {
            shead.material = lit;
            sbody.material = lit;
            powersp.enabled = false;
            aurasp.enabled = false;
        }
    }

    //stop and pausing
    private void playfadeIn()
    {
        if (isPlaying == false)
        {
            isPlaying = true;
            lightLoop.Play();
        }
    }

    /// <summary>
    /// Stops the loop and plays the fade only once on each change from powered to unpowered.
    /// </summary>
    private void playfadeOut()
    {
        if (isPlaying == true)
        {
            isPlaying = false;
            lightLoop.Stop();
            lightFade.Play();
        }
    }
}
