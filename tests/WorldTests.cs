/*
 * Tests the world mechanics of gravity flipping, freezing water, shallow water and the wolf chase,
 * in loaded levels or hand-built scenes. Keys are pressed through InputActions read from the
 * components' private fields, and frames are run to observe the resulting physics, sprites and
 * camera framing.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using static Game;

public class WorldTests : SceneTest
{

    [Fact]
    public void GravityTurnsOverOnlyForAGroundedLivingTimmy()
    {
        Level("Level3");
        // The spike is removed so Timmy survives, and ground at y 4 gives him a ceiling to land on
        // once gravity is flipped.
        Object.Destroy(GameObject.Find("Spike"));
        Ground(0, 4, 30);
        var timmy = Find<Timmy>("Timmy");
        var key = Field<InputAction>(Find<Gravity>("GravityButton"), "gravityKey");
        var sprites = Find<GravityButtonSpriteChange>("GravityButton");

        key.Press();
        Assert.Equal(new Vector2(0, 10), Physics2D.gravity);
        PlayerLoop.Run(10);
        // This press comes while Timmy is still in the air, so gravity must stay flipped.
        key.Press();
        Assert.Equal(new Vector2(0, 10), Physics2D.gravity);
        PlayerLoop.Run(40);
        // He comes to rest against the ceiling ground at y 3 and counts as grounded there.
        Assert.InRange(timmy.transform.position.y, 2.99f, 3.01f);
        Assert.True(timmy.CheckGround());
        Assert.Same(Field<Sprite>(sprites, "Down"), Find<Image>("GravityButton").sprite);

        key.Press();
        // Grounded again, a press flips gravity back; he lands at y 0 and his rotation is reset.
        PlayerLoop.Run(50);
        Assert.Equal(new Vector2(0, -10), Physics2D.gravity);
        Assert.InRange(timmy.transform.position.y, -0.01f, 0.01f);
        Assert.Equal(Quaternion.identity, timmy.transform.rotation);
        Assert.Same(Field<Sprite>(sprites, "Up"), Find<Image>("GravityButton").sprite);
        timmy.Die();
        // A dead Timmy cannot flip gravity, even though he is grounded.
        key.Press();
        Assert.Equal(new Vector2(0, -10), Physics2D.gravity);
    }

    [Fact]
    public void TheWaterButtonFreezesAndThawsWhatIsInTheWater()
    {
        Level("Level2");
        var water = Box<BoxCollider2D>("Water", 3, 0, 2, trigger: true, layer: "Water");
        water.AddComponent<SpriteRenderer>();
        var splash = Sound(water);
        water.AddComponent<Water>();
        // WaterZone is a child of the water, covering the same area.
        Box<BoxCollider2D>("WaterZone", 3, 0, 2, trigger: true).AddComponent<WaterZone>().transform.parent = water.transform;
        var box = Box<BoxCollider2D>("Box", 3.5f, 1).AddComponent<Rigidbody2D>();
        var gone = Box<BoxCollider2D>("Crate", 3, 3).AddComponent<Rigidbody2D>();
        var timmy = Find<Timmy>("Timmy");
        PlayerLoop.Run(30);
        // The crate fell into the water and is moved out before freezing, so it must stay dynamic.
        gone.transform.position = new Vector3(12, 0);
        PlayerLoop.Run(20);
        Assert.True(splash.isPlaying);

        var key = Field<InputAction>(Find<Temperature>("WaterButton"), "temperatureKey");
        // Freezing turns the water into solid ice, makes the bodies inside it static and kills
        // Timmy, who then no longer moves.
        key.Press();
        Assert.True(water.GetComponent<SpriteRenderer>().enabled);
        Assert.False(water.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(LayerMask.NameToLayer("Ice"), water.layer);
        Assert.Equal((RigidbodyType2D.Static, RigidbodyType2D.Static, RigidbodyType2D.Dynamic),
            (box.bodyType, timmy.GetComponent<Rigidbody2D>().bodyType, gone.bodyType));
        Assert.True(timmy.IsDead);
        Assert.Equal(0, Speed(timmy));
        Assert.Same(Field<Sprite>(Find<WaterButtonSpriteChange>("WaterButton"), "Down"), Find<Image>("WaterButton").sprite);

        // Thawing restores the trigger and water layer and lets the bodies move again.
        key.Press();
        Assert.True(water.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(LayerMask.NameToLayer("Water"), water.layer);
        Assert.Equal((RigidbodyType2D.Dynamic, RigidbodyType2D.Dynamic), (box.bodyType, timmy.GetComponent<Rigidbody2D>().bodyType));
    }

    [Fact]
    public void ShallowWaterSlowsTimmyAndLetsTheLivingGoOn()
    {
        var timmy = Walker();
        // normalGravity 1 is the gravity scale restored on leaving the shallow water.
        Set(Box<BoxCollider2D>("ShallowWater", 4, 0, 4, trigger: true).AddComponent<WaterCollisions>(), ("normalGravity", 1f));
        var body = timmy.GetComponent<Rigidbody2D>();
        RunUntil(() => timmy.transform.position.x > 1.6f);
        // Inside the water he moves at about 1.3 with half gravity, against about 2 on dry ground.
        Assert.InRange(Speed(timmy), 1.25f, 1.35f);
        Assert.Equal(0.5f, body.gravityScale);
        RunUntil(() => timmy.transform.position.x > 6.6f);
        Assert.InRange(Speed(timmy), 1.95f, 2.05f);
        Assert.Equal(1f, body.gravityScale);

        timmy.transform.position = new Vector3(4, 0);
        PlayerLoop.Run(2);
        // Timmy dies inside the water; after he is moved out, his gravity scale stays at 0.5.
        timmy.Die();
        timmy.transform.position = new Vector3(10, 0);
        PlayerLoop.Run(2);
        Assert.Equal(0.5f, body.gravityScale);
    }

    [Fact]
    public void TheWolfWakesChasesBreaksCratesKillsTimmyAndDiesFrozen()
    {
        Build();
        var bridge = Box<BoxCollider2D>("BridgeLong", -6, -1, 4);
        bridge.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Ground(8, -1, 24);
        var crate = Box<BoxCollider2D>("Crate", -3, 0);
        crate.AddComponent<Rigidbody2D>();
        var wolf = Box<CapsuleCollider2D>("Wolf", -6, 0);
        wolf.AddComponent<Rigidbody2D>();
        var animator = wolf.AddComponent<Animator>();
        Sound(wolf);
        var wolfScript = wolf.AddComponent<Wolf>();
        Set(Box<BoxCollider2D>("WolfEventTrigger", 2, 0, trigger: true).AddComponent<WolfEvent>(), ("wolf", wolf));
        var timmy = Timmy(0, 0);
        var framing = GameObject.Find("CMvcam1").GetComponentInChildren<CinemachineFramingTransposer>();

        // Once Timmy reaches the trigger at x 2 he stands still while the camera offset shifts to
        // 3.
        PlayerLoop.Run(100);
        Assert.Equal(0, Speed(timmy));
        Assert.Equal(3, framing.m_TrackedObjectOffset.x);
        // After 380 more frames the wolf has woken and runs, and Timmy moves again at over 1.9.
        PlayerLoop.Run(380);
        Assert.True(animator.GetBool(Harmony.AnimatorParameters.isRunning));
        Assert.False(animator.GetBool(Harmony.AnimatorParameters.isWakingUp));
        Assert.True(Speed(timmy) > 1.9f);
        // The running wolf destroys the crate while moving at about 6.5, yet the bridge it starts
        // on stays.
        RunUntil(() => crate == null);
        Assert.InRange(Speed(wolf.transform), 6.4f, 6.7f);
        Assert.NotNull(GameObject.Find("BridgeLong"));

        // Once Timmy is dead, the wolf stops running.
        RunUntil(() => timmy.IsDead);
        Assert.Equal(0, Speed(wolf.transform));
        Assert.False(animator.GetBool(Harmony.AnimatorParameters.isRunning));
        // Dying by water sets the wolf's dead flag and moves the camera offset to 10.
        wolfScript.DieByWater(true);
        Assert.True(animator.GetBool(Harmony.AnimatorParameters.isDead));
        Assert.Equal(10, framing.m_TrackedObjectOffset.x);
    }

}
