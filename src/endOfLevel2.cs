/*
 * Second goal trigger; it keeps endLevel.end2 true while a PlayerCollider-tagged object is inside
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class endOfLevel2 : MonoBehaviour
{
    public GameObject endLevelManager;
    public endLevel end;
    // Start is called before the first frame update
    void Start()
    {
        // Requires an EndLevelManager object that carries endLevel, or the trigger callbacks throw
        // on end.
        endLevelManager = GameObject.Find("EndLevelManager");
        end = endLevelManager.GetComponent<endLevel>();
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerCollider")
        {
            Debug.Log("ta no final");
            end.end2= true;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "PlayerCollider")
        {
            Debug.Log("nao ta no final");
            // Clearing on exit means the level ends only while both goals are occupied together.
            end.end2 = false;
        }
    }
}
