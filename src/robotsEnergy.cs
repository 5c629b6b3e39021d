/*
 * Shares power between the two robots while a Player-tagged collider overlaps this trigger. Each
 * robot's robotEnergy copies the other robot's working flag, and leaving the trigger cuts both
 * links. The solar head's "deadByotherRobot" animation follows the cable robot's power.
 */
using UnityEngine;

public class robotsEnergy : MonoBehaviour
{
    public GameObject solarRobot;
    public solarRobotMovement sm;

    public GameObject cableRobot;
    public cableRobotMovement cm;

    public Animator animHead;
    public Animator animBody;

    public GameObject body1;
    public GameObject head1;

    // Start is called before the first frame update
    void Start()
    {
        solarRobot = GameObject.Find("SolarRobot");
        sm = solarRobot.GetComponent<solarRobotMovement>();

        cableRobot = GameObject.Find("CableRobot");
        cm = cableRobot.GetComponent<cableRobotMovement>();

        body1 = GameObject.Find("body1");
        animBody = body1.GetComponent<Animator>();

        head1 = GameObject.Find("head1");
        animHead = head1.GetComponent<Animator>();
    }

    /// <summary>
    /// Runs every physics step during contact, so when one robot loses power mid-contact, the
    /// other's robotEnergy changes on the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // The cable robot feeds the solar one; the animator flag is the inverse of cm.working.
            if (cm.working == true)
            {
                sm.robotEnergy = true;
                animHead.SetBool("deadByotherRobot", false);
            }
            else
            {
                sm.robotEnergy = false;
                animHead.SetBool("deadByotherRobot", true);
            }

            // The reverse link: if the solar robot is in sun and the cable robot is unpowered,
            // cm.robotEnergy becomes true while sm.robotEnergy stays false.
            if (sm.working == true)
            {
                cm.robotEnergy = true;
            }
            else
            {
                cm.robotEnergy = false;
            }
        }
    }

    /// <summary>
    /// On exit both links drop whatever either robot's working state is.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            sm.robotEnergy = false;
            cm.robotEnergy = false;
            animHead.SetBool("deadByotherRobot", true);
        }
    }
}
