/*
 * Handles the in-game pause menu buttons: toggling the menu canvas, resuming, returning to the
 * Menu scene or quitting, each with a click sound. Opening and resuming set and clear failJlock on
 * the MissionManager found on the GameManager object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenuManager : MonoBehaviour
{
    public GameObject gameMenuCanvas;
    public MissionManager MManager;

    void Start()
    {
        MManager = GameObject.Find("GameManager").GetComponent<MissionManager>();
    }

    public void goOpenMenu()
    {
        // Each call sets failJlock to true, even when the call closes the canvas; only goResume
        // clears it.
        MManager.failJlock = true;
        FindObjectOfType<AudioManager>().soundSfx("button1");
            if (gameMenuCanvas.gameObject.activeSelf)
                {
                   gameMenuCanvas.gameObject.SetActive(false);
                }
           else
           {
             gameMenuCanvas.gameObject.SetActive(true); 
           }
    }

    public void goResume()
    {
        MManager.failJlock = false;
        FindObjectOfType<AudioManager>().soundSfx("button1");
        gameMenuCanvas.gameObject.SetActive(false);
    }

    public void goMainMenu()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        SceneManager.LoadScene("Menu");
    }

    public void goExit()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        Application.Quit();
    }
}
