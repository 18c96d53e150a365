/*
 * Awards two one-time achievements, records them through the Saving component and shows a banner
 * for three seconds. Init subscribes to the death channel, loads both sprites from Resources and
 * hides the banner, and OnDestroy unsubscribes. A death sets a flag that
 * ValidateEndLevelAchivements reads at level end to decide the one-life award, then clears for the
 * next level. Each award is keyed by its display text, so that string is also the key passed to
 * Saving.
 */
using System.Collections;
using Harmony;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Set by the death channel and read at level end; true means the one-life award is withheld
    /// for the current level.
    /// </summary>
    private bool timmyHasDied;
    private GameObject achievementDisplay;
    private GameObject text;
    private Image image;
    private Sprite oneLiveSprite;
    private Sprite gemSprite;
    private const string GemSpriteFile = "skill_icons19";
    private const string OneLifeSpriteFile = "skill_icons16";
    private const string GemAchievementText = "Oh Shiny!";
    private const string OneLifeAchievementText = "You are a beast!";

    private Saving saving;
    void Start()
    {
        saving = GameObject.Find("Saving").GetComponent<Saving>();
        Init();
    }

    private void OnDestroy()
    {
        Finder.TimmyDeathEventChannel.OnDeath -= TimmyDied;
    }

    private void Init()
    {
        Finder.TimmyDeathEventChannel.OnDeath += TimmyDied;

        // Sprites
        oneLiveSprite = Resources.Load<Sprite>(OneLifeSpriteFile);
        gemSprite = Resources.Load<Sprite>(GemSpriteFile);
        
        // Display
        image = GameObject.Find("AchievementImage").GetComponent<Image>();
        achievementDisplay = GameObject.Find("Achievement");
        text = achievementDisplay.transform.Find("AchievementText").gameObject;
        image = achievementDisplay.transform.Find("AchievementImage").gameObject.GetComponent<Image>();
        
        // Active de base à false
        achievementDisplay.SetActive(false);
    }
    
    private void TimmyDied()
    {
        timmyHasDied = true;
    }

    public void GotGemAchievement()
    {
        // A gem achievement already recorded under this text is neither saved again nor shown
        // again.
        if (!saving.CheckIfAchievementIsDone(GemAchievementText))
        {
            saving.AchievementWasOptained(GemAchievementText);
            ShowAchievement(gemSprite, GemAchievementText);  
        }
        
    }

    public void ValidateEndLevelAchivements()
    {
        if (!timmyHasDied && !saving.CheckIfAchievementIsDone(OneLifeAchievementText))
        {
            saving.AchievementWasOptained(OneLifeAchievementText);
            ShowAchievement(oneLiveSprite, OneLifeAchievementText);
        }
        
        // Cleared whether or not the award was given, so a death only counts against the level in
        // which it happened.
        timmyHasDied = false; // Next level
    }
    
    private void ShowAchievement(Sprite achievementImage, string achievementText)
    {
        achievementDisplay.SetActive(true);
        text.GetComponent<TextMeshProUGUI>().text = achievementText;
        image.sprite = achievementImage;
        // Each call starts its own timer, so a second achievement shown within three seconds is
        // hidden when the first timer ends.
        StartCoroutine(AchievementsDisplayTimer());
    }

    private IEnumerator AchievementsDisplayTimer()
    {
        yield return new WaitForSeconds(3);
        achievementDisplay.SetActive(false);
    }
}
