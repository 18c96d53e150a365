/*
 * Handles the saves and levels windows: choosing a slot stores its index in Saving and opens the
 * levels window, and a level button loads its scene by name.
 */
using UnityEngine;

public class SavesMenu : MonoBehaviour
{

    [SerializeField] private GameObject SavesWindow;
    [SerializeField] private GameObject LevelsWindow;
    [SerializeField] private GameObject Level2Button;
    [SerializeField] private GameObject Level3Button;
    private Saving saving;
    private const string Level2Name = "Level2";

    void Start()
    {
        saving = GameObject.Find("Saving").GetComponent<Saving>();
    }

    public void SaveWasClicked(int saveIndex)
    {
        saving.CurrentSaveIndex = saveIndex;
        LevelsWindow.SetActive(true);

        // Level 3 stays disabled until Level2 is recorded as done, checked after the slot index is
        // set.
        Level3Button.GetComponent<UnityEngine.UI.Button>().interactable = saving.CheckIfLevelIsDone(Level2Name);
    }

    public void ExitSavesWasClicked()
    {
        SavesWindow.SetActive(false);
    }

    public void ExitLevelsWasClicked()
    {
        LevelsWindow.SetActive(false);
    }

    public void LaunchLevel(string levelName)
    {
        // The level name comes from the button's event argument and is passed on unchanged.
        GameObject.Find("SceneLoader").GetComponent<SceneLoader>().LoadNextScene(levelName);
    }
}
