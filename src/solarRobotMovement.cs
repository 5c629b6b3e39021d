using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the solar robot: it moves on robotTurn true and is powered by sun or shared cable energy.
/// </summary>
public class solarRobotMovement : MonoBehaviour
{
    [Header("Bools")]
    /// <summary>
    /// working refers to if this robot has power
    /// </summary>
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
    /// the powerval is the particle system, the sprite 
    /// renderer is its color
    /// </summary>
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

    [Space(10)]
    [Header("Assigned Automatically")]
    public GameObject body1;

    [Space(10)]
    [Header("Assigned Automatically")]
    public GameObject head1;

    // this is the turn handler script variable
    // that allows you access to the bool
    public TurnHandler turnHandlerScript;

    // the line between the robots and the other robot's gameobject and script
    public LineRenderer cabo;
    public GameObject otherRobot;
    public cableRobotMovement cm;

    public Rigidbody2D rb;
    public Animator animHead;
    public Animator animBody;

    // layermask is only assigned to see if robot is grounded to even jump
    public LayerMask lM;
    public LayerMask lM2;

    public RaycastHit2D hit;
    public RaycastHit2D hit2;
    public SpriteRenderer sbody;
    public SpriteRenderer shead;

    [Space(10)]
    [Header("Assigned Automatically")]
    public GameObject AudioManager;
    public audioManager playAudio;
    public AudioClip jump;
    public AudioSource lightFade;
    public AudioSource lightLoop;

    public AudioClip fadeIn;
    public AudioClip fadeOut;

    public bool isPlaying = false;

    // Start is called before the first frame update
    void Start()
    {
        // all assigned variables are used to see 
        // rule completions and interactions through code
        turnHandler = GameObject.Find("TurnHandler");
        turnHandlerScript = turnHandler.GetComponent<TurnHandler>();
        otherRobot = GameObject.Find("CableRobot");
        cm = otherRobot.GetComponent<cableRobotMovement>();
        cabo = GetComponent<LineRenderer>();
        rb = GetComponent<Rigidbody2D>();
        body1 = GameObject.Find("body1");
        animBody = body1.GetComponent<Animator>();
        head1 = GameObject.Find("head1");
        animHead = head1.GetComponent<Animator>();
        sbody = body1.GetComponent<SpriteRenderer>();
        shead = head1.GetComponent<SpriteRenderer>();
        AudioManager = GameObject.Find("AudioManager");
        playAudio = AudioManager.GetComponent<audioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // safety check for jumping (each robot casts a ray under the robot)
        hit = Physics2D.Raycast(transform.position, Vector2.down, 3, lM);

        if (hit)
        {
            canJump = true;
        }
        else
        {
            canJump = false;
        }

        hit2 = Physics2D.Raycast(transform.position, Vector2.down, 3, lM2);

        if (hit2)
        {
            canJump2 = true;
        }
        else
        {
            canJump2 = false;
        }

        // check whose turn it is
        robotTurn = turnHandlerScript.robotTurn;

        // Uses the previous frame's movement, because movement.x is read further down.
        if ((movement.x < .1f && movement.x > -.1f) || (!working && !robotEnergy))
        {
            animBody.SetBool("run", false);
        }

        // The inner check is always true here; it only repeats the condition above.
        if (!working && !robotEnergy)
        {
            isOn = false;
            if(robotEnergy == false)
            {
                cabo.enabled = false;
            }
        }

        if(working == true)
        { 
            animHead.SetBool("sun", true);
            playfadeIn();
        }
        else if(working == false)
        { 
            animHead.SetBool("sun", false);
        playfadeOut();
        }

        // ^
        if (robotEnergy == true)
        {
            animHead.SetBool("otherRobot", true);
        }
        if (robotEnergy == false)
        {
            animHead.SetBool("otherRobot", false);
        }

        // is the robot working currently (have energy?)
        if (working == true || robotEnergy == true && cm.working == true)
        {
            isOn = true;
        }

        // set movement variables
        movement.x = Input.GetAxisRaw("Horizontal");

        // The solar robot acts when robotTurn is true, the opposite of the cable robot.
        if (robotTurn == true)
        {
            if (robotEnergy == true) // if the robot is on, show bar and set its position
            {
                cabo.enabled = true;
                cabo.SetPosition(0, transform.position - new Vector3(0f, 0.75f));
                cabo.SetPosition(1, otherRobot.transform.position - new Vector3(0f, 0.75f));
            }

            else if (cm.robotEnergy)
            {
                cabo.enabled = true;
                cabo.SetPosition(0, transform.position - new Vector3(0f, 0.75f));
                cabo.SetPosition(1, otherRobot.transform.position - new Vector3(0f, 0.75f));
            }
            else if (robotEnergy == false)
            {
                cabo.enabled = false;
            }

            // are you working for sure?
            if (working == true || robotEnergy == true && cm.working == true)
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
                    // Scale 1 matches this robot's sprite; -1 mirrors it.
                    head1.transform.localScale = new Vector3(1, 1, 1);
                    body1.transform.localScale = new Vector3(1, 1, 1);
                }

                if (movement.x < 0)
                {
                    animBody.SetBool("run", true);
                    head1.transform.localScale = new Vector3(-1, 1, 1);
                    body1.transform.localScale = new Vector3(-1, 1, 1);
                }

                // Scales the input by speed and deltaTime, so a full axis of 1 with speed 5 at 60
                // fps moves about 0.083 units a frame.
                movement = movement * speed * Time.deltaTime; // movement speed also affected by time (adjust to device)
                transform.position += new Vector3(movement.x, 0, 0); //motion of actual object

            }
        }

        // if it's not that robot's turn, don't show cable
        if (robotTurn == false)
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
            lightFade.clip = fadeIn;
            lightFade.Play();
            // The loop starts once the fade-in clip ends, so the two don't overlap.
            lightLoop.PlayDelayed(lightFade.clip.length);
        }
    }

    private void playfadeOut()
    {
        if (isPlaying == true)
        {
            isPlaying = false;
            // Stops the loop first so only the fade-out is heard.
            lightLoop.Stop();
            lightFade.clip = fadeOut;
            lightFade.Play();
        }
    }
}
