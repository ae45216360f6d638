/*
 * Shows a home prompt while a collider tagged playerCar is inside this trigger and hides it on
 * exit; the prompt's button loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeManager : MonoBehaviour
{
    public GameObject homeCanvas;
    void OnTriggerEnter(Collider enterCol)
    {
        if (enterCol.transform.tag == "playerCar")
        {
            homeCanvas.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit(Collider enterCol)
    {
        if (enterCol.transform.tag == "playerCar")
        {  
            homeCanvas.gameObject.SetActive(false);
        }
    }

    public void goHome()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");
        SceneManager.LoadScene("Menu");
    }
}
