using TMPro;
using UnityEngine;
using Xunit;

public class TimmyTests : SceneTest
{
    [Fact]
    public void DeathIsPublishedAndWithholdsTheNoDeathAchievement()
    {
        DeathChannel();
        var saving = Saving();
        Ground(0, -1, 20);
        var timmy = Timmy();
        PlayerLoop.Run(2);

        timmy.Die();
        GameObject.Find("Achievements").GetComponent<Achievements>().ValidateEndLevelAchivements();
        Assert.False(saving.CheckIfAchievementIsDone("You are a beast!"));
        Assert.Null(GameObject.Find("Achievement"));

        GameObject.Find("Achievements").GetComponent<Achievements>().ValidateEndLevelAchivements();
        Assert.True(saving.CheckIfAchievementIsDone("You are a beast!"));
        Assert.Equal("You are a beast!", GameObject.Find("AchievementText").GetComponent<TextMeshProUGUI>().text);
    }
}
