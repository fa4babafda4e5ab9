/*
 * Drives the two-bee level through KeyBeeController with key and stick input, and also covers a
 * path eraser, the energy bar, a direct mover and a trap. Stick holds axis values for a number of
 * frames and then zeroes them. Draw is the shared helper, also used by other test classes, that
 * gives a bee a two-unit upward path. Tests assert cursor positions, path points, energy text, and
 * bee positions after play and after a trap restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPlayTests : SceneTest
{
    private static void Stick(float x, float y, int frames)
    {
        Input.SetAxis("Horizontal", x);
        Input.SetAxis("Vertical", y);
        EngineHost.Frames(frames);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    private static KeyBeeController Keys(out SpriteRenderer cursor)
    {
        KeyBeeController keys = Add<KeyBeeController>("Keys");
        Set(keys, "_cursor", cursor = Add<SpriteRenderer>("Cursor"));
        Set(keys, "_cursorBlue", BlankSprite());
        return keys;
    }

    /// <summary>
    /// Selects the bee, adds one point 2 units above it, ends the touch at that point's screen
    /// position and processes the curve, so the bee has a finished path before play.
    /// </summary>
    internal static void Draw(BeeScript bee)
    {
        bee.OnSelected(true);
        bee.AddManualPoint(bee.transform.position + 2 * Vector3.up, out Vector3 end);
        bee.TouchEnd(Camera.main.WorldToScreenPoint(end));
        bee.ProcessCurve();
    }

    [Fact]
    public void KeysDrawAndPlay()
    {
        GameControl game = Level(out BeeScript blue, out BeeScript red);
        KeyBeeController keys = Keys(out SpriteRenderer cursor);
        Stick(-1, 0, 16);
        Assert.Equal(-3.92f, cursor.transform.position.x, 3);
        Assert.NotNull(cursor.sprite);
        // With blanc set to 30, the two paths drawn below must together cost exactly 30.
        game.blanc = 30;
        Press("Enter");
        Stick(0, 1, 10);
        Assert.Equal(0.4f, blue.DisplayTouchPositions[10].y, 3);
        Press("EndPath");
        Assert.True(blue.isValidPath && !blue.IsDrawing);
        Press("SwitchCharacter");
        Stick(1, 0, 5);
        Assert.Equal(4.6f, red.DisplayTouchPositions[3].x, 3);
        Assert.Equal(30, game.TotalPathCost(), 3);
        Set(IntroManager.Instance, "_instance", null);
        Press("EndPath");
        Press("EndPath");
        // After the two EndPath presses, blanc is near zero and the cursor is hidden. Stick input
        // no longer moves the cursor until it reappears about 30 frames later.
        Assert.True(game.blanc < 0.001f && !cursor.enabled);
        Vector3 at = cursor.transform.position;
        Stick(0, 1, 5);
        Assert.Equal(at, cursor.transform.position);
        EngineHost.Frames(30);
        Assert.True(cursor.enabled && blue.DisplayTouchPositions.Count == 0);
        Assert.Equal(4.6f, red.transform.position.x, 3);
        Stick(1, 0, 200);
        // Two hundred frames of full right stick stop the cursor at x 8.889, so its position is
        // bounded.
        Assert.Equal(8.889f, cursor.transform.position.x, 3);
        Press("SwitchCharacter");
        Assert.Equal(0, Get<int>(keys, "_selectedBeeId"));
        Press("HideUi");
        Assert.False(cursor.enabled);
    }

    [Fact]
    public void StopDropsAndErases()
    {
        Level(out BeeScript blue, out BeeScript red);
        KeyBeeController keys = Keys(out SpriteRenderer cursor);
        Add<PathEraser>("Er");
        EngineHost.Frames(2);
        Draw(blue);
        red.OnSelected(true);
        Press("StopSelection");
        Assert.Empty(red.DisplayTouchPositions);
        Assert.Equal(0, Get<int>(keys, "_selectedBeeId"));
        // Draw ran blue's path from (-4, -2) up 2 units, and (-4, -1) lies on it, so the second
        // StopSelection erases that path. The first press, made with red selected but without a
        // path, only cleared the selection.
        cursor.transform.position = new Vector3(-4, -1);
        Press("StopSelection");
        Assert.Empty(blue.DisplayTouchPositions);
    }

    [Fact]
    public void BarShowsBlanc()
    {
        GameControl game = Level(out BeeScript blue, out _);
        Image bar = Add<Image>("Bar");
        Text energy = Add<Text>("E"), cost = Add<Text>("C");
        BlancBarScript script = bar.gameObject.AddComponent<BlancBarScript>();
        Set(script, "energyText", energy);
        Set(script, "costText", cost);
        EngineHost.Frames(2);
        Draw(blue);
        EngineHost.Frame();
        Assert.Equal("100 20", energy.text + " " + cost.text);
        // The bar's threshold starts at 0.94 just after drawing and eases to about 0.8 within 30
        // frames. The energy text of 100 minus the cost of 20 becomes 80 once the bees move.
        Assert.Equal(0.94f, bar.material.GetFloat("_SecThreshold"), 3);
        EngineHost.Frames(30);
        Assert.Equal(0.8f, bar.material.GetFloat("_SecThreshold"), 0.01f);
        game.Play();
        EngineHost.Frames(5);
        Assert.True(game.IsMoving());
        Assert.Equal("80 0", energy.text + " " + cost.text);
        Assert.Equal(0.8f, bar.material.GetFloat("_SecThreshold"), 0.01f);
        game.blanc = 50;
        EngineHost.Frames(5);
        Assert.NotEqual(Color.white, bar.color);
    }

    [Fact]
    public void MoverArrivesAndRestores()
    {
        DirectMover mover = Add<DirectMover>("M");
        int done = 0;
        mover.OnMoveComplete += () => done++;
        mover.MoveTowards(Vector3.right);
        EngineHost.Frame();
        // RestoreState is called before any SaveState here and must not stop the move: the mover
        // still reaches (1, 0, 0) and fires OnMoveComplete once.
        mover.RestoreState();
        mover.SaveState();
        EngineHost.Frames(20);
        Assert.Equal(Vector3.right, mover.transform.position);
        Assert.Equal(1, done);
        mover.RestoreState();
        EngineHost.Frame();
        Assert.Equal(0.2f, mover.transform.position.x, 4);
        mover.MoveTowards(Vector3.left, true);
        // The true argument applies the move at once, without a frame: x drops from 0.2 to 0.1.
        Assert.Equal(0.1f, mover.transform.position.x, 4);
    }

    [Fact]
    public void TrapEndsGame()
    {
        GameControl game = Level(out BeeScript blue, out _);
        Keys(out SpriteRenderer cursor);
        Image fade = Add<Image>("F");
        fade.gameObject.AddComponent<ScreenFade>();
        // The trap spans x -5 to -3 at y -1, which crosses blue's path from (-4, -2) up to (-4,
        // 0).
        TrapScript trap = TrapScriptTests.Trap(new Vector3(-5, -1), new Vector3(-3, -1));
        trap.bIsActivated = false;
        bool over = false;
        game.OnGameOverPostFade += () => over = true;
        EngineHost.Frames(2);
        // A midpoint count of 1 lets the test check that the restart clears it back to 0.
        Set(game, "_midpointCount", 1);
        trap.ActivateTrap();
        Draw(blue);
        game.Play();
        EngineHost.Frames(5);
        GameObject.Find("Collider").SendMessage("OnTriggerEnter2D", blue.gameObject.AddComponent<BoxCollider2D>());
        Assert.Equal(0, game.blanc);
        EngineHost.Frames(30);
        Assert.True(over && PPrefWrapper.HasKey(PlayerPrefString.RESTARTLEVEL) && game.GetCanDraw() && game.blanc == 100);
        Assert.Equal(new Vector3(-4, -2), blue.transform.position);
        Assert.Equal(0, Get<int>(game, "_midpointCount"));
        Assert.False(trap.bIsActivated || cursor.color.a > 0);
        EngineHost.Frames(30);
        Assert.Equal(0, fade.color.a);
    }
}
