/*
 * Loads the save data from Saves.json in the persistent data path at Start, replacing the
 * inspector data if the file exists. It writes the current data back when destroyed. Updates and
 * queries look up a level or achievement by name in the save at CurrentSaveIndex, which is 0
 * unless set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Saving : MonoBehaviour
{
  [SerializeField]
  Saves levelData;

  string saveFileLocation;

  public int CurrentSaveIndex {get; set;}

  void Start()
  {
    saveFileLocation = Application.persistentDataPath + "/Saves.json";
    if (File.Exists(saveFileLocation))
    {
      var json = File.ReadAllText(saveFileLocation);
      levelData = JsonUtility.FromJson<Saves>(json);
    }
  }

  void OnDestroy()
  {
    var newJson = JsonUtility.ToJson(levelData);
    File.WriteAllText(saveFileLocation, newJson);
  }

  /// <summary>
  /// Find returns null when no name matches, so an unknown name throws a NullReferenceException.
  /// </summary>
  public void AchievementWasOptained(string achievementName)
  {
    levelData.saves[CurrentSaveIndex].achievements
    .Find(achievement => achievement.name == achievementName).isCompleted = true;
  }

  public void LevelWasFinished(string currentSecondaryScene)
  {
    levelData.saves[CurrentSaveIndex].levels
    .Find(level => level.name == currentSecondaryScene).isCompleted = true;
  }

  public bool CheckIfAchievementIsDone(string achievementName)
  {
     return levelData.saves[CurrentSaveIndex].achievements
    .Find(achievement => achievement.name == achievementName).isCompleted;
  }

  /// <summary>
  /// Reads from the in-memory data, so it reflects changes that are not yet written to disk.
  /// </summary>
  public bool CheckIfLevelIsDone(string levelName)
  {
    return levelData.saves[CurrentSaveIndex].levels
    .Find(level => level.name == levelName).isCompleted;
  }
}

/// <summary>
/// JsonUtility maps these public field names directly to the JSON keys.
/// </summary>
[Serializable]
public class Saves
{
  public List<Save> saves;
}

[Serializable]
public class Save
{
  public string name;

  public List<Level> levels;

  public List<Achievement> achievements;
}

[Serializable]
public class Level
{
  public string name;

  public bool isCompleted;
}

[Serializable]
public class Achievement
{
  public string name;

  public bool isCompleted;
}
