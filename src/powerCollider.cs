using UnityEngine;

/// <summary>
/// Powers the cable robot while its range touches any object tagged "powerEnergy", and draws a line
/// to it.
/// </summary>
public class powerCollider : MonoBehaviour
{
    public GameObject cableRobot; // find cable ROBOT PRESET
    public cableRobotMovement cm; // find cable robot that is named later
    public LineRenderer lr; // allow rays to connect and have power
    public GameObject powerSource; // find "Power" JAG container
    public Animator anim; // alter "Power" JAG's colors
    // Start is called before the first frame update
    void Start()
    {
        cableRobot = GameObject.Find("CableRobot");
        cm = cableRobot.GetComponent<cableRobotMovement>();
        lr = GetComponent<LineRenderer>();
        // This starting value is replaced by whichever power object is touched in OnTriggerStay2D.
        powerSource = GameObject.Find("power");

    }

    void OnTriggerStay2D(Collider2D collision) // if this robot's range intersets the power gameobject
    {
        if (collision.tag == "powerEnergy")
        {
            // Takes the touched source each frame, so the line follows whichever power object is
            // in range.
            powerSource = collision.gameObject; 
            anim = powerSource.GetComponent<Animator>();
            cm.working = true;
            lr.enabled = true;
            anim.SetBool("powered", true);
            lr.SetPosition(0, transform.position);
            lr.SetPosition(1, powerSource.transform.position);
        }
    }

    /// <summary>
    /// anim is only set by a stay event first, so an exit with no earlier stay would hit a null
    /// animator.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "powerEnergy")
        {
            cm.working = false;
            lr.enabled = false;
            anim.SetBool("powered", false);
        }
    }
}
