/*
 * Restarts the current level through the SceneLoader, either from the bound restart key or from a
 * UI button calling RestartTheScene; the key callback is attached only while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class RestartScene : MonoBehaviour
{
    [SerializeField] private InputAction restartKey;

    private void OnEnable()
    {
        restartKey.Enable();
        restartKey.performed += RestartButtonIsClicked;
    }

    private void OnDisable()
    {
        restartKey.performed -= RestartButtonIsClicked;
        restartKey.Disable();
    }

    private void RestartButtonIsClicked(InputAction.CallbackContext context)
    {
        RestartTheScene();
    }

    public void RestartTheScene()
    {
        GameObject.Find("SceneLoader").GetComponent<SceneLoader>().ResetScene();
    }
}
