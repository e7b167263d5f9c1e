/*
 * Loads the scene named Menu when returnToMenu is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoBackToMain : MonoBehaviour
{
    public void returnToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
