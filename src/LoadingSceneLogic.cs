/*
 * Shows an animated "Loading" text while the menu scene loads additively. Once that scene has
 * loaded, it makes it the active scene and destroys the loading scene's root object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LoadingSceneLogic : MonoBehaviour
{
    public GameObject RootSceneObject;
    public Text LoadingText;
    public string MenuSceneName;
    private int loadingTextsCurrentIndex;
    private string[] loadingTexts =
    {
        "Loading",
        "Loading.",
        "Loading..",
        "Loading...",
    };

    private void Start()
    {
        StartCoroutine(CoroutineRotateTexts());
        if (!string.IsNullOrEmpty(MenuSceneName))
        {
            SceneManager.LoadScene(MenuSceneName, LoadSceneMode.Additive);
        }
        else
        {
            Debug.LogError("Incorrect scene name.");
        }
        // Subscribing after the call still works because LoadScene completes on a later frame.
        // With an empty name, the handler stays subscribed until some other scene loads.
        SceneManager.sceneLoaded += AfterSceneLoad;
    }
    private void AfterSceneLoad(Scene scene, LoadSceneMode mode)
    {
        SceneManager.SetActiveScene(scene);
        // Unsubscribing here makes the handler run only once.
        SceneManager.sceneLoaded -= AfterSceneLoad;
        Destroy(RootSceneObject);
    }
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    private IEnumerator CoroutineRotateTexts()
    {
        var waitTimeObj = new WaitForSeconds(0.5f);

        while (true)
        {
            LoadingText.text = loadingTexts[loadingTextsCurrentIndex];
            loadingTextsCurrentIndex++;
            // Wraps after the four texts, so at 0.5 s each the dots cycle every 2 s.
            if (loadingTextsCurrentIndex >= loadingTexts.Length)
            {
                loadingTextsCurrentIndex = 0;
            }
            yield return waitTimeObj;
        }
    }
}
