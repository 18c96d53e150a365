using Harmony;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;
using Xunit;
using static Game;

public class InputTests : SceneTest
{
    [Fact]
    public void TheMouseLightsClicksAndDragsUnlessPausedOrDisabled()
    {
        Build();
        Ground(0, -1, 30);
        var box = Box<BoxCollider2D>("Box", 5, 0, layer: "Draggable");
        var body = box.AddComponent<Rigidbody2D>();
        var light = box.AddComponent<Light2D>();
        var rock = Box<BoxCollider2D>("Rock", -5, 0, layer: "Clickable");
        rock.AddComponent<Rock>();
        var mouse = Find<MouseInput>("MouseInput");
        Texture2D normal = new(), clickable = new(), draggable = new();
        Set(mouse, ("normalArrow", normal), ("clickableArrow", clickable), ("draggableArrow", draggable), ("mouseDragPhysicsSpeed", 10f));
        var click = Field<InputAction>(mouse, "mouseClick");
        void Point(float x, float y, int frames = 1)
        {
            Mouse.current.position.value = new Vector2(x, y);
            PlayerLoop.Run(frames);
        }
        void Click()
        {
            click.Press();
            click.Release();
            PlayerLoop.Run(1);
        }

        Point(5, 0, 2);
        Assert.Equal((draggable, 1f), (Cursor.current, light.intensity));
        Point(-5, 0);
        Assert.Same(clickable, Cursor.current);
        Point(0, 5);
        Assert.Equal((normal, .01f), (Cursor.current, light.intensity));

        Point(-5, 0);
        Time.timeScale = 0;
        Point(-5, 0);
        Click();
        Time.timeScale = 1;
        mouse.DisableInputs();
        Click();
        Assert.True(rock != null);
        mouse.EnableInputs();
        Click();
        Assert.True(rock == null);

        Point(5, 0);
        click.Press();
        Point(8, 0, 30);
        Assert.True(box.transform.position.x > 7);
        Assert.Equal(LayerMask.NameToLayer("Dragged"), box.layer);
        click.Release();
        PlayerLoop.Run(2);
        Assert.Equal(LayerMask.NameToLayer("Draggable"), box.layer);
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void AStickDropsAndSoundsOnceAndADragBlockReddensUnderADraggedBox()
    {
        var stick = Box<BoxCollider2D>("Stick", 0, 5);
        stick.AddComponent<Rigidbody2D>().gravityScale = 0;
        var crack = Sound(stick);
        var drop = stick.AddComponent<Drop>();
        drop.OnClick();
        Assert.True(crack.isPlaying);
        PlayerLoop.Run(60);
        Assert.True(stick.transform.position.y < 3);
        Assert.False(crack.isPlaying);
        drop.OnClick();
        Assert.False(crack.isPlaying);

        var block = Box<BoxCollider2D>("DragBlock", 10, 0).AddComponent<SpriteRenderer>();
        block.gameObject.AddComponent<DragBlock>();
        var dragged = Box<BoxCollider2D>("Box", 10, 2, layer: "Dragged");
        dragged.AddComponent<Rigidbody2D>();
        PlayerLoop.Run(40);
        Assert.Equal(new Color(0.5f, 0, 0, 0.2f), block.color);
        dragged.transform.position = new Vector3(20, 2);
        PlayerLoop.Run(1);
        Assert.Equal(0, block.color.a);
    }

    [Fact]
    public void FinderKeepsAChannelAndFindsTheNextOnceItIsGone()
    {
        var first = Make("WaterEvents", tag: "WaterEventChannel").AddComponent<WaterStateChangedEventChannel>();
        Assert.Same(first, Finder.WaterStateChangedEventChannel);
        var second = Make("WaterEvents", tag: "WaterEventChannel").AddComponent<WaterStateChangedEventChannel>();
        first.gameObject.SetActive(false);
        Assert.Same(first, Finder.WaterStateChangedEventChannel);
        Object.Destroy(first.gameObject);
        PlayerLoop.Run(1);
        Assert.Same(second, Finder.WaterStateChangedEventChannel);

        var rock = Make("Rock");
        Set(Make("Prefabs").AddComponent<Prefabs>(), ("RockPrefab", rock));
        Assert.Same(rock, Prefabs.Rock);
    }
}
