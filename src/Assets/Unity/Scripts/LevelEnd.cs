/*
 * Anything entering the trigger ends the level. Achievements are checked and the current scene is
 * recorded as finished before LoadNextScene replaces CurrentSecondaryScene with nextScene.
 */
using UnityEngine;

public class LevelEnd : MonoBehaviour
{
    [SerializeField] private string nextScene;

    private void OnTriggerEnter2D(Collider2D other)
    {
        GameObject.Find("Achievements").GetComponent<Achievements>().ValidateEndLevelAchivements();
        SceneLoader sceneLoader = GameObject.Find("SceneLoader").GetComponent<SceneLoader>();
        GameObject.Find("Saving").GetComponent<Saving>().LevelWasFinished(sceneLoader.CurrentSecondaryScene);

        sceneLoader.LoadNextScene(nextScene);
    }
}
