using UnityEngine;

/// <summary>
/// Turns the solar robot's power on while inside a "solarEnergy" area.
/// </summary>
public class solarCollider : MonoBehaviour
{
    public GameObject solarRobot;
    public solarRobotMovement sm;
    public GameObject body1;
    public GameObject head1;

    public Animator animHead;
    public Animator animBody;

    // Start is called before the first frame update
    void Start()
    {
        solarRobot = GameObject.Find("SolarRobot");
        sm = solarRobot.GetComponent<solarRobotMovement>();

        body1 = GameObject.Find("body1");
        animBody = body1.GetComponent<Animator>();

        head1 = GameObject.Find("head1");
        animHead = head1.GetComponent<Animator>();
    }

    /// <summary>
    /// Enter/exit pairing means overlapping two sun areas and leaving one clears working while
    /// still inside the other.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "solarEnergy")
        {
            animHead.SetBool("deadBySun", false);
            sm.working = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
       if(collision.tag == "solarEnergy")
        {
            sm.working = false;
            animHead.SetBool("deadBySun", true);
        }
    }
}
