/*
 * Button handler that asks the scene's SceneLoader to load the main menu.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    public void LoadMainMenu()
    {
        GameObject.Find("SceneLoader").GetComponent<SceneLoader>().LoadNextScene("MainMenu");
    }
}
