/*
 * Saves a painted creator grid to files, reloads the collider, and checks how the highest file
 * number is found in the Ignored folder. Each test runs in its own temporary directory, which the
 * constructor sets as the working directory and Dispose restores and deletes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
public class MMSaverTests : SceneTest, IDisposable
{
    private readonly string _home = Directory.GetCurrentDirectory();
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    public MMSaverTests()
    {
        Directory.SetCurrentDirectory(_dir);
    }
    /// <summary>
    /// Because the class lists IDisposable itself, xUnit's interface call reaches this method. It
    /// hides the base Dispose and calls it last.
    /// </summary>
    public new void Dispose()
    {
        Directory.SetCurrentDirectory(_home);
        Directory.Delete(_dir, true);
        base.Dispose();
    }
    [Fact]
    public void Save()
    {
        Screen.width = 192;
        Screen.height = 108;
        MainCamera();
        Text text = Add<Text>("Save");
        Set(Add<MMToolDisplayText>("Display"), "_saveText", text);
        MMPainter painter = Add<MMPainter>("Painter");
        painter._rows = 2;
        painter._cols = 2;
        Add<MMSaver>("Saver");
        EngineHost.Frame();
        MMTriangle[] all = UnityEngine.Object.FindObjectsOfType<MMTriangle>();
        var left = new PointerEventData(null) { button = PointerEventData.InputButton.Left };
        var right = new PointerEventData(null) { button = PointerEventData.InputButton.Right };
        foreach (MMTriangle t in all)
        {
            // Row-1 triangles with Col below 2 are right-clicked and painted Unwalkable; all
            // others are painted Walkable.
            t.OnPointerDown(t.Row == 1 && t.Col < 2 ? right : left);
        }
        Press("key:S");
        EngineHost.Frames(30, 0.1f);
        Assert.Equal(new[] { "Collider_0.json", "LevelScreenshot_0.png" }, Directory.GetFiles("Ignored").Select(Path.GetFileName).OrderBy(f => f));
        Assert.Equal("Background saved to Ignored/LevelScreenshot_0.png", text.text);
        Assert.All(all, t => Assert.True(t.GetComponent<MeshRenderer>().enabled));
        byte[] png = File.ReadAllBytes("Ignored/LevelScreenshot_0.png");
        // PNG stores the header width and height as big-endian 32-bit integers at byte offsets 16
        // and 20; Int rebuilds one of them from four bytes.
        int Int(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
        Assert.Equal((3640, 2048), (Int(16), Int(20)));
        MMSaver.LoadCollider(MMSaver.GetLastColliderPath());
        PolygonCollider2D collider = GameObject.Find("LevelCollider").GetComponent<PolygonCollider2D>();
        Vector3 scale = GameObject.Find("ScreenshotHolder").transform.localScale;
        Assert.Equal(1, collider.pathCount);
        Vector2[] path = collider.GetPath(0);
        Assert.Equal(4, path.Length);
        // The x test holds only when the scaled x is near 0 or -1, and the y test only when the
        // scaled y is near 0 or 1. So each point lies within 0.1 of a corner of the square from
        // (-1, 0) to (0, 1).
        Assert.All(path, p => Assert.True(Mathf.Abs(Mathf.Abs(p.x * scale.x + 0.5f) - 0.5f) < 0.1f && Mathf.Abs(Mathf.Abs(p.y * scale.y - 0.5f) - 0.5f) < 0.1f, p.ToString()));
    }
    [Fact]
    public void Numbering()
    {
        Assert.Equal(-1, MMSaver.GetLastFileNumber());
        Directory.CreateDirectory("Ignored");
        File.WriteAllText("Ignored/notes.txt", "");
        Assert.Equal(-1, MMSaver.GetLastFileNumber());
        File.WriteAllText("Ignored/Collider_4.json", "");
        File.WriteAllText("Ignored/LevelScreenshot_12.png", "");
        File.WriteAllText("Ignored/Collider_9.json", "");
        // The number is the highest one found in any Collider_ or LevelScreenshot_ name, 12 here.
        // Other files are skipped, and with no matching files the result is -1.
        Assert.Equal(12, MMSaver.GetLastFileNumber());
        Assert.Equal("Ignored/Collider_12.json", MMSaver.GetLastColliderPath());
    }
}
