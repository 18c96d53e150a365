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

    [Fact]
    public void TimmyWalksOnTheGroundAndDiesOfALongFallButNotIntoMoss()
    {
        DeathChannel();
        Ground(0, -1, 20);
        var timmy = Timmy();
        PlayerLoop.Run(50);
        Assert.InRange(timmy.transform.position.x, 1.9f, 2.1f);
        Assert.InRange(timmy.transform.position.y, -0.01f, 0.01f);
        Assert.True(timmy.CheckGround());
        Assert.True(timmy.GetComponent<Animator>().GetBool(Harmony.AnimatorParameters.isMoving));

        Assert.True(FallFromALedge(moss: false).IsDead);
        Assert.False(FallFromALedge(moss: true).IsDead);
    }

    private static Timmy FallFromALedge(bool moss)
    {
        PlayerLoop.Clear();
        DeathChannel();
        Ground(-5, -1, 11);
        Ground(5, -7, 20);
        if (moss)
        {
            var mossPatch = Make("Moss", 3, -6, layer: "Moss");
            Collider<BoxCollider2D>(mossPatch, 4, 1, trigger: true);
            Sound(mossPatch);
            mossPatch.AddComponent<Moss>();
        }
        var timmy = Timmy();
        PlayerLoop.Run(150);
        Assert.InRange(timmy.transform.position.y, -6.01f, -5.99f);
        return timmy;
    }

    [Fact]
    public void TimmyWalkingIntoASpikeDies()
    {
        DeathChannel();
        Ground(0, -1, 20);
        var spike = Make("Spike", 2, 0);
        Collider<BoxCollider2D>(spike, trigger: true);
        spike.AddComponent<Spike>();
        var timmy = Timmy();
        PlayerLoop.Run(50);
        Assert.True(timmy.IsDead);
    }
}
