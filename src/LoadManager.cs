/*
 * Shows a splash for three seconds, then loads build scene 1 asynchronously while a slider tracks
 * its progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadManager : MonoBehaviour
{


    public Slider loadSlider;
    public Text loadText;


    // Start is called before the first frame update
    void Start()
    {
        Invoke("CallLoad", 3f);
    }

    
    public void CallLoad()
    {
        loadSlider.gameObject.SetActive(true);
        LoadMenu(1);
    }

    public void LoadMenu(int SceneIndex)
    {
        StartCoroutine(LoadAsyncronously(SceneIndex));
    }

    IEnumerator LoadAsyncronously(int SceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneIndex);

        // Unity reports load progress only up to 0.9 before it activates the scene, so dividing by
        // 0.9 stretches it to the 0 to 1 range: a progress of 0.45 gives a slider value of 0.5.
        while (!operation.isDone)
        {
            //  "/0.9f".  0.90f oyun sahnesine geciyor.
            float progress = Mathf.Clamp01(operation.progress / 0.90f);

            loadSlider.value = progress;
            yield return null;

        }
    }

}
