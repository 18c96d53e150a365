/*
 * Main menu handlers: Start sets both mixer parameters to 0 and forces fullscreen, and the other
 * methods show or hide the settings and saves windows or quit.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MainMenu : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMixer;
    [SerializeField] private string levelToLoad;
    [SerializeField] GameObject settingsWindow;
    [SerializeField] GameObject savesWindow;

    void Start()
    {
        // Runs each time the menu loads, so volumes chosen in the settings are set back to 0 here.
        audioMixer.SetFloat("music", 0);
        audioMixer.SetFloat("sound", 0);
        Screen.fullScreen = true;
    }

    public void OpenSavesWindow()
    {
        savesWindow.SetActive(true);
    }

    public void SettingsButton()
    {
        settingsWindow.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void CloseSettingsWindow()
    {
        settingsWindow.SetActive(false);
    }
}
