/*
 * Waits until two flags, each set by its own goal trigger, are true at once, then plays a win
 * sound and loads the next level after a short delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class endLevel : MonoBehaviour
{
    public bool end1 = false;
    public bool end2 = false;
    private bool gameEnded = false;

    public string nextScene;
    public AudioSource win;

    // Start is called before the first frame update
    void Start()
    {
        // Maps the active scene to the next one, so Level_5 leads to "end"; any other scene keeps
        // nextScene as set in the Inspector.
        if (SceneManager.GetActiveScene().name == "Level_1")
        {
            nextScene = "Level_2";
        }

        if (SceneManager.GetActiveScene().name == "Level_2")
        {
            nextScene = "Level_3";
        }

        if (SceneManager.GetActiveScene().name == "Level_3")
        {
            nextScene = "Level_4";
        }

        if (SceneManager.GetActiveScene().name == "Level_4")
        {
            nextScene = "Level_5";
        }

        if (SceneManager.GetActiveScene().name == "Level_5")
        {
            nextScene = "end";
        }

        // Overwrites any Inspector value with this object's own AudioSource.
        win = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(end1 == true && end2 == true && gameEnded == false)
        {
            Debug.Log("endgame");
            // Latching gameEnded makes the sound and the coroutine start only once, although both
            // flags stay true on later frames.
            gameEnded = true;
            win.Play();
            StartCoroutine(loadScene());
        }
    }

    IEnumerator loadScene()
    {
        Debug.Log("load");
        // The 1.5 second delay lets the win sound play before the scene changes.
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(nextScene);
    }

}
