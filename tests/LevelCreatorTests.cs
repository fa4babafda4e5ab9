/*
 * Tests the level-creator tools: MMPainter's triangle grid with its neighbour links and mouse
 * painting, and MMToolDisplayText's fading tool and save messages and help panel. It also tests
 * how LaunchCreatorLevelTester hands a level name and a sequence to a freshly loaded DefaultLevel
 * scene. Triangles are found by their GameObject names, which follow Triangle_row_col.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
public class LevelCreatorTests : SceneTest
{
    private static MMTriangle Tri(int row, int col)
    {
        return GameObject.Find("Triangle_" + row + "_" + col).GetComponent<MMTriangle>();
    }
    private static PointerEventData Ptr(PointerEventData.InputButton button)
    {
        return new PointerEventData(null) { button = button };
    }
    [Fact]
    public void Paint()
    {
        MMPainter painter = Add<MMPainter>("Painter");
        painter._rows = 2;
        painter._cols = 3;
        EngineHost.Frame();
        // Two rows by three columns yields 12 triangles, twice the 6 grid cells.
        Assert.Equal(12, Object.FindObjectsOfType<MMTriangle>().Length);
        MMTriangle a = Tri(1, 2), b = Tri(1, 3);
        Assert.Same(b, a.Right);
        Assert.Same(Tri(1, 1), a.Left);
        Assert.Same(Tri(0, 3), a.Bottom);
        Assert.Same(a, Tri(0, 3).Top);
        Assert.Equal(new Vector3(-0.5f, 0f, 0f), a.transform.position);
        Assert.Equal(painter._emptyColour, b.CurrentRendererColour);
        // A left press paints the triangle Walkable and starts an action, which the release then
        // ends.
        a.OnPointerDown(Ptr(PointerEventData.InputButton.Left));
        Assert.Equal(MMTriangle.TriangleState.Walkable, a.CurrentState);
        Assert.Equal(a._walkableColour, a.CurrentRendererColour);
        Assert.True(painter.IsActionOngoing);
        a.OnPointerUp(Ptr(PointerEventData.InputButton.Left));
        Assert.False(painter.IsActionOngoing);
        // A right-button drag paints Unwalkable without any press first.
        a.OnDrag(Ptr(PointerEventData.InputButton.Right));
        Assert.Equal(MMTriangle.TriangleState.Unwalkable, a.CurrentState);
        Assert.Equal(a._unwalkableColour, a.CurrentRendererColour);
        // Hovering changes only the rendered colour: CurrentColour stays empty, and leaving
        // restores the rendered colour.
        b.OnPointerEnter(Ptr(PointerEventData.InputButton.Left));
        Assert.Equal(painter._hoverColour, b.CurrentRendererColour);
        Assert.Equal(painter._emptyColour, b.CurrentColour);
        b.OnPointerExit(null);
        Assert.Equal(painter._emptyColour, b.CurrentRendererColour);
        // Holding mouse button 0 for a frame makes entering a triangle paint it, just as a left
        // drag does.
        Input.SetMouseButton(0, true);
        EngineHost.Frame();
        b.OnPointerEnter(null);
        Assert.Equal(MMTriangle.TriangleState.Walkable, b.CurrentState);
        a.CopyFrom(b);
        Assert.Equal(MMTriangle.TriangleState.Walkable, a.CurrentState);
        Assert.Equal(a._walkableColour, a.CurrentRendererColour);
        // a differs from b by column and from Tri(0, 2) by row, and both pairs compare unequal. a
        // against its own lookup compares equal.
        var comparer = new MMTriangle.MMTriangleComparer();
        Assert.True(comparer.Equals(a, Tri(1, 2)));
        Assert.False(comparer.Equals(a, b));
        Assert.False(comparer.Equals(a, Tri(0, 2)));
    }
    [Fact]
    public void DisplayText()
    {
        MMToolDisplayText display = Add<MMToolDisplayText>("Display");
        Text tool = Add<Text>("Tool"), save = Add<Text>("Save");
        Image panel = Add<Image>("Panel");
        panel.gameObject.SetActive(false);
        Set(display, "_toolText", tool);
        Set(display, "_saveText", save);
        Set(display, "_helpText", Add<Text>("Help"));
        Set(display, "_helpTextPanel", panel);
        display.FlashText("Paint");
        display.FlashSaveText("Saved");
        Assert.Equal(("Paint", "Saved", 1f, 1f), (tool.text, save.text, tool.color.a, save.color.a));
        EngineHost.Frames(25);
        // Twenty-five frames in, the tool text is mid-fade while the save text is still fully
        // opaque. By frame 105 both are transparent.
        Assert.InRange(tool.color.a, 0.1f, 0.9f);
        Assert.Equal(1f, save.color.a);
        EngineHost.Frames(80);
        Assert.Equal((0f, 0f), (tool.color.a, save.color.a));
        display.ToggleHelpText();
        Assert.True(panel.gameObject.activeSelf);
        display.ToggleHelpText();
        Assert.False(panel.gameObject.activeSelf);
        display.SetHelpText("Help me");
        Assert.Equal("Help me", Get<Text>(display, "_helpText").text);
    }
    [Fact]
    public void LaunchTester()
    {
        LaunchCreatorLevelTester tester = Add<LaunchCreatorLevelTester>("Tester");
        tester.InputFieldInstance = Add<InputField>("Input");
        tester._levelSequence = new[] { new LevelSequence.SingleLevelData { LevelName = "a" } };
        tester.InputFieldInstance.text = "lvl";
        // A name without an extension gets ".json" appended, while a name that already ends in
        // .json is used as given.
        tester.LoadWithSequence();
        Assert.Equal("lvl.json", SaveManager.LevelToLoadOverride);
        Assert.Equal("DefaultLevel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        LevelSequence.SingleLevelData[] first = tester._levelSequence;
        Assert.Same(first, Object.FindObjectOfType<LevelSequence>().Levels);
        // An empty sequence on the second launch does not replace the stored one: the single
        // LevelSequence still holds the first array.
        tester._levelSequence = new LevelSequence.SingleLevelData[0];
        tester.InputFieldInstance.text = "b.json";
        tester.LoadWithSequence();
        Assert.Equal("b.json", SaveManager.LevelToLoadOverride);
        LevelSequence[] sequences = Object.FindObjectsOfType<LevelSequence>();
        Assert.Single(sequences);
        Assert.Same(first, sequences[0].Levels);
    }
}
