using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the restart prompt after both robots stay off for resetCountDown seconds; R reloads the
/// scene at any time.
/// </summary>
public class restartLevel : MonoBehaviour
{
    public GameObject cable;
    public GameObject solar;
    public cableRobotMovement cableScript;
    public solarRobotMovement solarScript;

    public int resetCountDown;
    public bool triggered = false;
    public Scene thisScene;
    public SpriteRenderer restartUI;

    // Start is called before the first frame update
    void Start()
    {
        cable = GameObject.Find("CableRobot");
        solar = GameObject.Find("SolarRobot");
        cableScript = cable.GetComponent<cableRobotMovement>();
        solarScript = solar.GetComponent<solarRobotMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!cableScript.isOn && !solarScript.isOn)
        {
            // triggered stops a new coroutine starting every frame while both robots stay off.
            if (triggered == false)
            {
                StartCoroutine(Reset());
            }
            triggered = true;
        }

        // A robot turning back on stops the countdown and clears triggered, so a later stall starts a
        // fresh one.
        if (cableScript.isOn || solarScript.isOn)
        {
            StopAllCoroutines();
            triggered = false;
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            thisScene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(thisScene.name);
        }
    }

    IEnumerator Reset()
    {
        yield return new WaitForSeconds(resetCountDown);
        // Checks again after the wait, so the prompt shows only if the stall lasted the whole
        // countdown.
        if (!cableScript.isOn && !solarScript.isOn)
        {
            restartUI.enabled = true;
        }
    }
}
