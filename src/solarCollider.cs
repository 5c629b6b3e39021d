/*
 * Counts the overlapping sun areas tagged solarEnergy and sets the solar robot's working flag and
 * the head's "deadBySun" animation from that count.
 */
using UnityEngine;

public class solarCollider : MonoBehaviour
{
    public GameObject solarRobot;
    public solarRobotMovement sm;
    public GameObject body1;
    public GameObject head1;

    public Animator animHead;
    public Animator animBody;

    // the sun areas the robot stands in, as they can overlap
    public int sunAreas = 0;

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

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "solarEnergy")
        {
            // A counter rather than a bool handles overlapping areas: enter A gives 1, enter B
            // gives 2, and leaving A leaves 1, so the robot stays working.
            sunAreas++;
            animHead.SetBool("deadBySun", false);
            sm.working = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
       if(collision.tag == "solarEnergy")
        {
            sunAreas--;
            // Only the exit that brings the count to 0 turns the robot off, and "deadBySun" is set
            // to the opposite of working.
            sm.working = sunAreas > 0;
            animHead.SetBool("deadBySun", !sm.working);
        }
    }
}
