/*
 * Loads the scene named "Menu" when bnacktoMenu is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class backtomenu: MonoBehaviour
{
    public void bnacktoMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
