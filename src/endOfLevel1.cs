/*
 * Goal trigger that keeps endLevel.end1 true while an object tagged PlayerCollider is inside it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class endOfLevel1 : MonoBehaviour
{
    public GameObject endLevelManager;
    public endLevel end;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named EndLevelManager that carries endLevel, or the trigger callbacks
        // throw on end.
        endLevelManager = GameObject.Find("EndLevelManager");
        end = endLevelManager.GetComponent<endLevel>();
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerCollider")
        {
            Debug.Log("ta no final");
            end.end1 = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "PlayerCollider")
        {
            Debug.Log("nao ta no final");
            // Leaving clears the flag, so both goals must be occupied at the same moment.
            end.end1 = false;
        }
    }
}
