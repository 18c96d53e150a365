/*
 * Toggles pause by setting Time.timeScale to 0 or 1, disabling the level's water or gravity button
 * while paused and showing the pause menu to match.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    public GameObject pauseMenuUI;
    private GameObject button;
    /// <summary>
    /// Static, so the state lives beyond this component and across scene loads; GoToMainMenu
    /// toggles it before loading, which unpauses when called from the open menu.
    /// </summary>
    private static bool gamePaused = false;

    public void PauseGame()
    {
        gamePaused = !gamePaused;
        
        // WaterButton wins when both exist; if neither exists, button keeps whatever it held
        // before.
        if(GameObject.Find("WaterButton") != null)
        {
            button = GameObject.Find("WaterButton");
        }else if(GameObject.Find("GravityButton") != null)
        {
            button = GameObject.Find("GravityButton");
        }
        
        if(gamePaused)
        {
            Time.timeScale = 0f;
            button.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        else
        {
            Time.timeScale = 1f;
            button.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        pauseMenuUI.SetActive(gamePaused);
        
    }
    
    public void GoToMainMenu()
    {
        PauseGame();
        GameObject.Find("SceneLoader").GetComponent<SceneLoader>().LoadNextScene("MainMenu");
    }
}
