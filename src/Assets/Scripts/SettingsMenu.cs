/*
 * Builds the resolution dropdown from the screen's supported resolutions and applies audio,
 * fullscreen and resolution choices from UI controls. The dropdown's option index equals the index
 * into resolutions, which SetResolution depends on.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMixer;
    [SerializeField] private TMP_Dropdown resolutionDropdown;
    private Resolution[] resolutions;

    public void Start()
    { 
        // Copying only width and height drops the refresh rate, so Distinct merges modes that
        // differ only by it; 1920x1080 at 60 and 144 Hz become one entry.
        resolutions = Screen.resolutions.Select(resolution => new Resolution
            {width = resolution.width, height = resolution.height}).Distinct().ToArray();
        
        resolutionDropdown.ClearOptions();

        List<string> options = new List<string>();
        // Stays 0, the first entry, if the current screen size matches no listed resolution.
        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);
            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
    }
    
    public void SetMusicVolume(float volume)
    {
        // Writes the exposed mixer parameter "music"; the slider value is passed through
        // unchanged.
        audioMixer.SetFloat("music", volume);
    }

    public void SetSoundVolume(float volume)
    {
        audioMixer.SetFloat("sound", volume);
    }

    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        // Keeps the current fullscreen mode while changing size.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
}
