/*
 * Checks Timmy's death publishing, walking, fall damage, moss landings and spike death in scenes
 * made of ground boxes. FallFromALedge clears and rebuilds a scene for each case and returns its
 * Timmy so the test can compare outcomes with and without moss.
 */
using UnityEngine;
using Xunit;
using static Game;

public class TimmyTests : SceneTest
{
    [Fact]
    public void DeathIsPublishedAndWithholdsTheNoDeathAchievement()
    {
        Build();
        Ground(0, -1, 20);
        var timmy = Timmy(0, 0);
        PlayerLoop.Run(2);
        var achievements = Find<Achievements>("Achievements");
        var saving = Find<Saving>("Saving");

        timmy.Die();
        // A death since the level began withholds the no-death achievement on this validation.
        achievements.ValidateEndLevelAchivements();
        Assert.False(saving.CheckIfAchievementIsDone("You are a beast!"));
        Assert.Null(GameObject.Find("Achievement"));

        // No death has happened since the last validation, so this one grants the achievement and
        // shows its popup.
        achievements.ValidateEndLevelAchivements();
        Assert.True(saving.CheckIfAchievementIsDone("You are a beast!"));
        Assert.Equal("You are a beast!", Find<TMPro.TextMeshProUGUI>("AchievementText").text);
    }

    [Fact]
    public void TimmyWalksOnTheGroundAndDiesOfALongFallButNotIntoMoss()
    {
        var timmy = Walker();
        PlayerLoop.Run(50);
        // Fifty frames of walking carry him about 2 units along while he stays on the ground at y
        // 0.
        Assert.InRange(timmy.transform.position.x, 1.9f, 2.1f);
        Assert.InRange(timmy.transform.position.y, -0.01f, 0.01f);
        Assert.True(timmy.CheckGround());
        Assert.True(timmy.GetComponent<Animator>().GetBool(Harmony.AnimatorParameters.isMoving));

        Assert.True(FallFromALedge(moss: false).IsDead);
        Assert.False(FallFromALedge(moss: true).IsDead);

        // Running fast off a low ledge: only the height fallen counts.
        PlayerLoop.Clear();
        DeathChannel();
        Ground(-5, -1, 11);
        Ground(10, -2, 20);
        // At speed 20 he leaves the ledge fast but drops only one unit, which must not kill him.
        var runner = Set(Timmy(0, 0), ("timmySpeed", 20f));
        PlayerLoop.Run(30);
        Assert.InRange(runner.transform.position.y, -1.01f, -0.99f);
        Assert.False(runner.IsDead);
    }

    private static Timmy FallFromALedge(bool moss)
    {
        PlayerLoop.Clear();
        DeathChannel();
        Ground(-5, -1, 11);
        Ground(5, -7, 20);
        if (moss)
        {
            var mossPatch = Box<BoxCollider2D>("Moss", 3, -6, 4, trigger: true, layer: "Moss");
            Sound(mossPatch);
            mossPatch.AddComponent<Moss>();
        }
        var timmy = Timmy(0, 0);
        // 150 frames are enough to land on the lower ground at y -6, a drop of six units.
        PlayerLoop.Run(150);
        Assert.InRange(timmy.transform.position.y, -6.01f, -5.99f);
        return timmy;
    }

    [Fact]
    public void TimmyWalkingIntoASpikeDies()
    {
        var timmy = Walker();
        Box<BoxCollider2D>("Spike", 2, 0, trigger: true).AddComponent<Spike>();
        PlayerLoop.Run(50);
        Assert.True(timmy.IsDead);
    }
}
