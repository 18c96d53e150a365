using UnityEngine;
using Xunit;
using static Game;

public class MechanicsTests : SceneTest
{

    [Fact]
    public void AnUpLadderLiftsTimmyOnceAndADownLadderOpens()
    {
        var timmy = Walker();
        var ladder = Box<CapsuleCollider2D>("Ladder", 2, 0.5f, 1, 2);
        ladder.AddComponent<BoxCollider2D>().enabled = false;
        Set(ladder.AddComponent<Ladder>(), ("ladderUp", true));
        var animator = timmy.GetComponent<Animator>();
        int climbs = 0;
        for (int frame = 0; frame < 300; frame++)
        {
            bool climbing = animator.GetBool(Harmony.AnimatorParameters.isClimbing);
            PlayerLoop.Run(1);
            if (!climbing && animator.GetBool(Harmony.AnimatorParameters.isClimbing)) climbs++;
            if (frame == 120) Assert.InRange(timmy.transform.position.y, 1.9f, 2.1f);
        }
        Assert.Equal(1, climbs);
        Assert.True(timmy.transform.position.x > 4);

        PlayerLoop.Clear();
        DeathChannel();
        Ground(-3.2f, -1, 10);
        var down = Box<BoxCollider2D>("LadderDown", 2, -1);
        down.AddComponent<Ladder>();
        Ground(2, -5, 10);
        timmy = Timmy(0, 0);
        PlayerLoop.Run(120);
        Assert.False(down.GetComponent<BoxCollider2D>().enabled);
        Assert.InRange(timmy.transform.position.y, -4.01f, -3.99f);
        Assert.False(timmy.IsDead);
    }

    [Fact]
    public void TheElevatorShowsItsArrowsAndTheUpArrowCarriesTimmyUp()
    {
        var timmy = Walker();
        var elevator = Box<BoxCollider2D>("Elevator", 2, 0, trigger: true);
        var up = Make("arrowUp", 2, 1, "UpArrow", parent: elevator).AddComponent<ArrowKey>();
        Make("arrowDown", 2, -1, "DownArrow", parent: elevator).AddComponent<ArrowKey>();
        Set(elevator.AddComponent<Elevator>(), ("upPosition", Make("UpPosition", 2, 3)), ("downPosition", Make("DownPosition", 2, -1)));
        PlayerLoop.Run(1);
        Assert.False(up.gameObject.activeSelf);
        PlayerLoop.Run(40);
        Assert.Equal(0, Speed(timmy));
        Assert.True(up.gameObject.activeSelf && GameObject.Find("arrowDown") != null);

        up.OnClick();
        PlayerLoop.Run(152);
        Assert.True(elevator.transform.position.y >= 3);
        Assert.InRange(timmy.transform.position.y, 2.9f, 3.1f);
        Assert.False(up.gameObject.activeSelf);
        Assert.True(Speed(timmy) > 1.9f);
    }

    [Fact]
    public void APlatformGoingDownCarriesTimmyPastItsLowPosition()
    {
        DeathChannel();
        Ground(-3.2f, -1, 10);
        var platform = Box<BoxCollider2D>("Platform", 3, 0, 0.2f, trigger: true);
        Box<BoxCollider2D>("Floor", 3, -1, 2).transform.parent = platform.transform;
        Set(platform.AddComponent<Platform>(), ("direction", Vector3.down),
            ("upPosition", Make("UpPosition", 3, 5)), ("downPosition", Make("DownPosition", 3, -4)));
        var timmy = Timmy(0, 0);
        PlayerLoop.Run(260);
        Assert.True(platform.transform.position.y <= -4);
        Assert.True(timmy.transform.position.y < -3.9f);
        Assert.True(Speed(timmy) > 1.9f);
    }

    [Fact]
    public void TheMinecartCarriesTimmyToItsEndUnlessHeDies()
    {
        for (int dies = 0; dies < 2; dies++)
        {
            PlayerLoop.Clear();
            var timmy = Walker();
            var cart = Box<PolygonCollider2D>("Minecart", 2, 0, trigger: true);
            Set(cart.AddComponent<Minecart>(), ("endPosition", Make("endPosition", 6, 0)));
            PlayerLoop.Run(40);
            if (dies == 1) timmy.Die();
            PlayerLoop.Run(150);
            Assert.InRange(cart.transform.position.x, 6, 6.1f);
            Assert.False(cart.GetComponent<PolygonCollider2D>().enabled);
            Assert.Equal(dies == 0, Speed(timmy) > 1.9f);
        }
    }

    [Fact]
    public void ASwingCarriesTimmyByItsGripUpToItsMaxDistance()
    {
        var timmy = Walker();
        var swing = Box<BoxCollider2D>("Swing", 2, 0, trigger: true, layer: "Draggable");
        var grip = Make("Grip", 2, 0.5f, parent: swing);
        Set(swing.AddComponent<Swing>(), ("maxDistance", Make("maxDistance", 5, 0)));
        PlayerLoop.Run(30);
        Assert.Equal(LayerMask.NameToLayer("Swinging"), swing.layer);
        RunUntil(() =>
        {
            swing.transform.position += new Vector3(0.05f, 0);
            PlayerLoop.Run(1);
            Assert.Equal(grip.transform.position, timmy.transform.position);
            return timmy.transform.position.x >= 5;
        });
        PlayerLoop.Run(1);
        Assert.Equal(LayerMask.NameToLayer("Draggable"), swing.layer);
        Assert.True(Speed(timmy) > 1.9f);
    }

    [Fact]
    public void TeleportMovesTimmyAndSwitchesTurnHimRound()
    {
        var timmy = Walker();
        var teleport = Box<BoxCollider2D>("Teleport", 2, 0, trigger: true);
        Set(teleport.AddComponent<Teleport>(), ("teleportPoint", Make("Point", 8, 0).transform));
        Set(timmy, ("timmySpeed", 4f));
        Box<BoxCollider2D>("Switch", 13.5f, 0, trigger: true).AddComponent<SwichSides>();
        Box<BoxCollider2D>("SlowingVegetation", 10, 0, trigger: true).AddComponent<SlowingVegetation>();
        Box<BoxCollider2D>("Switch", 5.5f, 0, trigger: true).AddComponent<SwichSides>();
        var sprite = timmy.GetComponent<SpriteRenderer>();
        RunUntil(() => timmy.transform.position.x > 7);
        Assert.InRange(timmy.transform.position.x, 8, 8.1f);
        RunUntil(() => sprite.flipX);
        Assert.True(Speed(timmy) < -3.9f);
        // Turned round, he is slowed and set going again the way he faces.
        RunUntil(() => timmy.transform.position.x < 10.9f);
        Assert.InRange(Speed(timmy), -1.6f, -1.4f);
        RunUntil(() => timmy.transform.position.x < 8.9f);
        Assert.InRange(Speed(timmy), -4.1f, -3.9f);
        RunUntil(() => !sprite.flipX);
        Assert.True(Speed(timmy) > 3.9f);
    }

    [Fact]
    public void VegetationSlowsMossSoundsAndBushesHideAndHoldTimmy()
    {
        var timmy = Walker();
        Set(timmy, ("timmySpeed", 4f));
        Box<BoxCollider2D>("SlowingVegetation", 4, 0, trigger: true).AddComponent<SlowingVegetation>();
        var moss = Box<BoxCollider2D>("Moss", 8, 0, trigger: true, layer: "Moss");
        var mossSound = Sound(moss);
        moss.AddComponent<Moss>();
        var bushes = Box<BoxCollider2D>("Bushes", 12, 0, trigger: true);
        Sound(bushes);
        bushes.AddComponent<Bushes>();
        var sprite = timmy.GetComponent<SpriteRenderer>();

        RunUntil(() => timmy.transform.position.x > 3.1f);
        Assert.InRange(Speed(timmy), 1.4f, 1.6f);
        RunUntil(() => timmy.transform.position.x > 5.1f);
        Assert.InRange(Speed(timmy), 3.9f, 4.1f);
        RunUntil(() => mossSound.isPlaying);
        RunUntil(() => !sprite.enabled);
        Assert.Equal(0, Speed(timmy, 105));
        Assert.True(sprite.enabled);
        Assert.Equal(0, Speed(timmy, 60));
        PlayerLoop.Run(15);
        Assert.True(Speed(timmy) > 3.9f);
    }

    private class Spawned : MonoBehaviour
    {
        public static int count;
        private void Awake() => count++;
    }

    [Fact]
    public void ARetractablePlatformStaysInItsLimitsAndASpawnerSpawnsWhileActive()
    {
        var platform = Make("RetractablePlatform").AddComponent<RetractablePlatform>();
        Set(platform, ("XRightDiferenceLimit", 2f));
        PlayerLoop.Run(1);
        platform.transform.position = new Vector3(5, 0);
        PlayerLoop.Run(1);
        Assert.Equal(2, platform.transform.position.x);

        var template = Make("Crate", 0, 9);
        template.AddComponent<Spawned>();
        var spawner = Make("Spawner", 4, 6);
        Set(spawner.AddComponent<Spawner>(), ("objectToSpawn", template), ("spawnInterval", 1f));
        Spawned.count = 0;
        PlayerLoop.Run(1);
        Assert.Equal(new Vector3(4, 6), GameObject.Find("Crate(Clone)").transform.position);
        PlayerLoop.Run(50);
        Assert.Equal(2, Spawned.count);
        // Switched off within its interval and on again: its coroutine stopped and Start does not run again.
        spawner.SetActive(false);
        PlayerLoop.Run(5);
        spawner.SetActive(true);
        PlayerLoop.Run(100);
        Assert.Equal(2, Spawned.count);
    }
}
