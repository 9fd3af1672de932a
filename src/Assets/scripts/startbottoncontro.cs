/*
 * Menu button handlers: startGame loads scene index 1, while show and close toggle the gam panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startbottoncontro : MonoBehaviour
{
    public GameObject gam;
    public void startGame()
    {
        SceneManager.LoadScene(1);
    }
    public void show()
    {
        gam.SetActive(true);
    }
    public void close()
    {
        gam.SetActive(false);
    }
}
