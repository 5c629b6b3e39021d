using UnityEngine;

/// <summary>
/// Holds the shared turn flag: false means the cable robot's turn and true means the solar robot's
/// turn; F toggles it.
/// </summary>
public class TurnHandler : MonoBehaviour
{
    public bool robotTurn = false; // decide whose turn it is
    public GameObject cableRobot; // cable preset
    public GameObject solarRobot; // solar preset
    public Animator cable; // for the animation indicator with cable
    public Animator solar; // for the animation indicator with solar
    // Start is called before the first frame update
    void Start()
    {
        // finds indicators based on placement in hierarchy
        solarRobot = GameObject.Find("indicator");
        cableRobot = GameObject.Find("indicator1");
        solar = solarRobot.GetComponent<Animator>();
        cable = cableRobot.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Turn Handler functionality
        if (Input.GetKeyDown(KeyCode.F))
        {
            robotTurn = !robotTurn; // everytime button is pressed, flip the bool
        }

        // Both indicators get the same bool; each animator reads it in its own sense.
        cable.SetBool("robotTurn", robotTurn); // show indicator on this CABLE robot
        solar.SetBool("robotTurn", robotTurn); // show indication on this SOLAR robot
    }
}
