/*
 * Public methods fire Animator triggers that switch between menu screens, load one of five level
 * scenes by name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonsManager : MonoBehaviour
{
    public Animator animator;

    public GameObject audioManager;

    // Start is called before the first frame update
    void Start()
    {
        // Start replaces any Animator set in the Inspector with the one on this same GameObject,
        // so the trigger methods need an Animator here.
        animator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showLevels()
    {
        animator.SetTrigger("levels");
    }

    public void showCredits()
    {
        animator.SetTrigger("credits");
    }

    public void backtoMenu()
    {
        animator.SetTrigger("backMenu");
    }

    public void quit()
    {
        // Application.Quit does nothing inside the editor, so there the log line is the only
        // visible result.
        Application.Quit();
        Debug.Log("quit");
    }

    public void loadLevel1()
    {
        // The name must match a scene added to the build settings, or LoadScene fails at runtime.
        SceneManager.LoadScene("Level_1");
    }

    public void loadLevel2()
    {
        SceneManager.LoadScene("Level_2");
    }

    public void loadLevel3()
    {
        SceneManager.LoadScene("Level_3");
    }

    public void loadLevel4()
    {
        SceneManager.LoadScene("Level_4");
    }

    public void loadLevel5()
    {
        SceneManager.LoadScene("Level_5");
    }
}
