using System;
using UnityEngine;
using Xunit;
using static Game;

public class HazardTests : SceneTest
{
    // Timmy walks from x 0 into a 1 by 1 hazard at x 2.
    private static Timmy WalkInto<T>(bool trigger = true, Action<T> set = null) where T : Component, new()
    {
        PlayerLoop.Clear();
        var timmy = Walker();
        var hazard = Box<BoxCollider2D>(typeof(T).Name, 2, 0, trigger: trigger);
        hazard.AddComponent<SpriteRenderer>();
        var component = hazard.AddComponent<T>();
        set?.Invoke(component);
        PlayerLoop.Run(50);
        return timmy;
    }

    [Fact]
    public void HazardsKillTimmyAndAKillPointSparesTheDead()
    {
        Assert.True(WalkInto<Lava>().IsDead);
        Assert.True(WalkInto<KillPoint>().IsDead);
        Assert.True(WalkInto<DeepWater>().IsDead);
        var closed = new Sprite();
        Assert.True(WalkInto<BearTrap>(false, trap => Set(trap, ("closedSprite", closed))).IsDead);
        Assert.Same(closed, Find<SpriteRenderer>("BearTrap").sprite);

        var timmy = WalkInto<KillPoint>(set: killPoint => killPoint.transform.position = new Vector3(0, 5));
        int deaths = 0;
        Find<TimmyDeathEventChannel>("DeathEvents").OnDeath += () => deaths++;
        timmy.Die();
        timmy.transform.position = new Vector3(0, 5);
        PlayerLoop.Run(2);
        Assert.Equal(1, deaths);
    }

    [Fact]
    public void AFireBallFliesUpKillsWhatItTouchesAndEndsOnTheGround()
    {
        DeathChannel();
        Box<BoxCollider2D>("Ceiling", 0, 4.5f, 10, layer: "Ground");
        var fireBall = Box<BoxCollider2D>("FireBall", 0, 0, trigger: true);
        fireBall.AddComponent<Rigidbody2D>();
        fireBall.AddComponent<FireBall>();
        var timmy = Timmy(0, 2);
        timmy.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        PlayerLoop.Run(10);
        Assert.True(timmy.IsDead);
        Assert.True(fireBall.transform.position.y > 1);
        PlayerLoop.Run(30);
        Assert.True(fireBall == null);
    }

    // A rock that waits over the way, with the trigger below it that starts its fall.
    private static Rigidbody2D RollingRock(float x)
    {
        var rock = Box<BoxCollider2D>("RollingRock", x, 3);
        var trigger = rock.AddComponent<CapsuleCollider2D>();
        trigger.size = new Vector2(1, 8);
        trigger.isTrigger = true;
        rock.AddComponent<Rigidbody2D>();
        rock.AddComponent<RollingRock>();
        return rock.GetComponent<Rigidbody2D>();
    }

    [Fact]
    public void RocksFallOnTimmyAndKillHimUntilStopped()
    {
        var timmy = Walker();
        var rollingRock = RollingRock(3);
        PlayerLoop.Run(2);
        Assert.Equal(RigidbodyType2D.Static, rollingRock.bodyType);
        PlayerLoop.Run(100);
        Assert.True(timmy.IsDead);

        PlayerLoop.Clear();
        timmy = Walker();
        rollingRock = RollingRock(0);
        Box<BoxCollider2D>("RockStop", 0, 1.5f, trigger: true).AddComponent<RockDisable>();
        PlayerLoop.Run(100);
        Assert.Equal(RigidbodyType2D.Static, rollingRock.bodyType);
        Assert.False(timmy.IsDead);

        var rock = Box<BoxCollider2D>("Rock", 1.5f, 3);
        rock.AddComponent<Rigidbody2D>();
        rock.AddComponent<Rock>();
        timmy = Timmy(0, 0);
        PlayerLoop.Run(50);
        Assert.True(timmy.IsDead);
        Assert.Equal(5, timmy.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(rock == null);

        rock = Box<BoxCollider2D>("Rock", 10, 3);
        rock.AddComponent<Rock>().OnClick();
        PlayerLoop.Run(1);
        Assert.True(rock == null);
    }

    [Fact]
    public void AJumpPadLaunchesTimmyOnceAndASpringAnimatesAndSoundsForTimmyOnly()
    {
        var timmy = Walker();
        var pad = Box<BoxCollider2D>("JumpPad", 1.5f, -1, 0.5f);
        Set(pad.AddComponent<Jump>(), ("jumpForce", 5f));
        float peak = 0;
        for (int frame = 0; frame < 150; frame++)
        {
            PlayerLoop.Run(1);
            peak = Math.Max(peak, timmy.transform.position.y);
        }
        Assert.InRange(peak, 1, 1.4f);
        Assert.InRange(timmy.transform.position.y, -0.01f, 0.01f);
        Assert.False(timmy.IsDead);

        var activated = Harmony.AnimatorParameters.activated;
        var spring = Box<BoxCollider2D>("Spring", 8, 0);
        var animator = spring.AddComponent<Animator>();
        var sound = Sound(spring);
        spring.AddComponent<Spring>();
        PlayerLoop.Run(50);
        Assert.True(animator.GetBool(activated) && sound.isPlaying);
        spring.GetComponent<Spring>().EndAnimation();
        Assert.False(animator.GetBool(activated));

        spring.transform.position = new Vector3(-5, 0);
        PlayerLoop.Run(60);
        Box<BoxCollider2D>("Box", -5, 2).AddComponent<Rigidbody2D>();
        PlayerLoop.Run(50);
        Assert.True(animator.GetBool(activated));
        Assert.False(sound.isPlaying);
    }
}
