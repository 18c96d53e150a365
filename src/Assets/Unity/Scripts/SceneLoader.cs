/*
 * Keeps one secondary scene loaded additively, starting with the main menu. ResetScene reloads
 * that scene and LoadNextScene swaps to another. Both show the loading screen and point the
 * Cinemachine camera at it until the coroutine finishes, after which gameplay scenes follow Timmy
 * inside CameraEdge. Pause and reset buttons are hidden for MainMenu and Credits.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string CurrentSecondaryScene { get; private set; }
    [SerializeField] private GameObject loadingScreen;
    [SerializeField] private GameObject camera;
    [SerializeField] private GameObject pauseButton;
    [SerializeField] private GameObject resetButton;

    private void Start()
    {
        CurrentSecondaryScene = "MainMenu";

        if(CurrentSecondaryScene == "MainMenu" || CurrentSecondaryScene == "Credits")
        {
            pauseButton.SetActive(false);
            resetButton.SetActive(false);
        }

        loadingScreen.SetActive(false);

        // The camera is looked up by name here, replacing the serialized value, so an object named
        // CMvcam1 must exist.
        camera = GameObject.Find("CMvcam1");
        StartCoroutine(LoadYourAsyncScene(CurrentSecondaryScene));
    }

    public void ResetScene()
    {
        loadingScreen.SetActive(true);
        camera.GetComponent<CinemachineVirtualCamera>().Follow = loadingScreen.transform;

        SceneManager.UnloadSceneAsync(CurrentSecondaryScene);
        StartCoroutine(LoadYourAsyncScene(CurrentSecondaryScene));
    }

    public void LoadNextScene(string nextScene)
    {
        loadingScreen.SetActive(true);
        camera.GetComponent<CinemachineVirtualCamera>().Follow = loadingScreen.transform;

        SceneManager.UnloadSceneAsync(CurrentSecondaryScene);
        StartCoroutine(LoadYourAsyncScene(nextScene));

        // Updated at once, before loading completes, so later resets and LevelEnd's finish record
        // use the new name.
        CurrentSecondaryScene = nextScene;

        bool show = CurrentSecondaryScene != "MainMenu" && CurrentSecondaryScene != "Credits";

        pauseButton.SetActive(show);
        resetButton.SetActive(show);
    }

    IEnumerator LoadYourAsyncScene(string sceneToload)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneToload, LoadSceneMode.Additive);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }

        // Only gameplay scenes are searched for Timmy and CameraEdge; both must exist there for
        // these lookups to succeed.
        if (sceneToload != "MainMenu" && sceneToload != "Credits")
        {
            // After loading the scene, update references
            camera.GetComponent<CinemachineVirtualCamera>().Follow = GameObject.Find("Timmy").transform;
            camera.GetComponent<CinemachineConfiner2D>().m_BoundingShape2D = GameObject.Find("CameraEdge").GetComponent<CompositeCollider2D>();
        }

        loadingScreen.SetActive(false);
    }
}
