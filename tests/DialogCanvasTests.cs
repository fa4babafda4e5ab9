/*
 * Tests drive a dialog canvas through level loads and simulated frames, then find the one dialog
 * object in use and check its text, its pool and its place 1.5 units above a speaker. Canvas
 * builds the canvas with one prefab for each of three pools and hands the prefabs to DialogCanvas
 * through its private fields. Scene loads a level, stores the GameControl and both bees, builds
 * the canvas and runs three frames. Midpoint uses the stored control and bees, so a test must call
 * Scene before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DialogCanvasTests : SceneTest
{
    private GameControl control;
    private BeeScript blue, red;
    private DialogCanvas dialogs;

    /// <summary>
    /// Each pool name becomes a field name, so "huey" sets "_hueyDialogPrefab". Each prefab's
    /// SingleDialogObject gets a Text on the same object as its _text, which is how Shown reads the
    /// line back through GetComponent.
    /// </summary>
    internal static DialogCanvas Canvas()
    {
        Canvas canvas = Add<Canvas>("Canvas");
        canvas.gameObject.AddComponent<CanvasScaler>();
        DialogCanvas dialogs = canvas.gameObject.AddComponent<DialogCanvas>();
        foreach (string pool in new[] { "huey", "satura", "neutral" })
        {
            GameObject prefab = EngineHost.NewPrefab(pool);
            Set(prefab.AddComponent<SingleDialogObject>(), "_text", prefab.AddComponent<Text>());
            Set(dialogs, "_" + pool + "DialogPrefab", prefab);
        }
        return dialogs;
    }

    /// <summary>
    /// Single fails unless exactly one dialog object has InUse set. The position check adds 1.5 up,
    /// so a speaker at (0, 3.5) expects the dialog at (0, 5).
    /// </summary>
    private static Text Shown(Vector2 at, string pool = "")
    {
        SingleDialogObject d = Object.FindObjectsOfType<SingleDialogObject>().Single(h => h.InUse);
        Assert.Equal(at + Vector2.up * 1.5f, (Vector2)d.transform.position);
        Assert.StartsWith(pool, d.name);
        return d.GetComponent<Text>();
    }

    private void Scene(string level)
    {
        Application.LoadLevel(level);
        control = Level(out blue, out red);
        dialogs = Canvas();
        EngineHost.Frames(3);
    }

    /// <summary>
    /// Every bee is deselected and given one manual point a unit above where it stands before Play;
    /// the out end point is not used.
    /// </summary>
    private void Midpoint()
    {
        foreach (BeeScript bee in control.bees)
        {
            bee.OnSelected(false);
            bee.AddManualPoint(bee.transform.position + Vector3.up, out Vector3 end);
            bee.ProcessCurve();
        }
        control.Play();
        EngineHost.Frames(30);
    }

    [Fact]
    public void StartAndMidpoint()
    {
        Scene("1_4");
        // Builds a second canvas, yet Instance must still be the first one.
        Canvas();
        Assert.Same(dialogs, DialogCanvas.Instance);
        Assert.Equal("Who dares to enter my garden?", Shown(new Vector2(0, 3.5f), "neutral").text);
        // After 150 frames the opening line has ended, so the midpoint lines that follow are the
        // only ones showing.
        EngineHost.Frames(150);
        Assert.False(dialogs.IsPlaying());
        Midpoint();
        Assert.Equal("Did you hear that?", Shown(blue.transform.position, "huey").text);
        EngineHost.Frames(110);
        Assert.Equal("Just keep going.", Shown(red.transform.position, "satura").text);
    }

    [Fact]
    public void MidpointKeyByCount()
    {
        Scene("1_3");
        Midpoint();
        Assert.Equal("Halfway there!", Shown(red.transform.position).text);
        // Running Midpoint a second time must leave no dialog playing.
        EngineHost.Frames(150);
        Midpoint();
        Assert.False(dialogs.IsPlaying());
    }

    [Fact]
    public void SpeakerOrder()
    {
        Transform boss = Add<Transform>("Void", new Vector3(2, 2, 0));
        foreach (string id in new[] { "1_4_sp", "1_4_mp" })
        {
            // The mappers exist before Scene loads the level. Only the "1_4_mp" mapper gets a map,
            // from "Huey" to the boss object at (2, 2), so "1_4_sp" has none.
            Set(Add<DialogObjectMapper>(id), "_dialogSequenceId", id);
        }
        DialogObjectMapper mapper = DialogObjectMapper.GetMapper("1_4_mp");
        Set(mapper, "_maps", new[] { new DialogObjectMapper.DialogObjectMap { SpeakerName = "Huey", SpeakerObject = boss.gameObject } });
        Assert.Null(DialogObjectMapper.GetMapper("1_4_sp").GetMap());
        Assert.Equal(boss.gameObject, mapper.GetObject("Huey"));
        Scene("1_4");
        Shown(boss.position);
        EngineHost.Frames(150);
        // Queues the midpoint dialog by hand instead of moving the bees; one frame later Huey's
        // line must show above the boss.
        dialogs.QueueMidpointDialog(1);
        EngineHost.Frame();
        Shown(boss.position, "huey");
        EngineHost.Frames(125);
        Shown(red.transform.position);
    }

    [Fact]
    public void OrderedLeaveQueue()
    {
        Scene("1_2");
        var queue = Get<List<DialogCanvas.SequenceState>>(dialogs, "_queuedSequences");
        var ended = new List<string>();
        Assert.True(dialogs.HasEndLevelDialogs());
        dialogs.QueueEndpointDialogs(s =>
        {
            // Each entry is the sequence id followed by the queue's count when the callback runs.
            // The expected "1_2_ep1" is therefore an id of "1_2_ep" with a count of 1. The
            // callback also queues "D_ouch", whose own callback records only its id.
            ended.Add(s.SequenceId + queue.Count);
            dialogs.QueueSequence(Singleton<StringManager>.Instance.GetDialogSequence("D_ouch"), null, o => ended.Add(o.SequenceId));
        });
        EngineHost.Frames(110);
        Assert.Equal("Together, as always.", Shown(red.transform.position).text);
        // After 240 frames only the endpoint sequence has reported, while "Ouch!" is showing above
        // the blue bee.
        EngineHost.Frames(130);
        Assert.Equal(new[] { "1_2_ep1" }, ended);
        Assert.Equal("Ouch!", Shown(blue.transform.position).text);
        EngineHost.Frames(90);
        Assert.Equal(new[] { "1_2_ep1", "D_ouch" }, ended);
        Assert.Empty(queue);
    }

    [Fact]
    public void InstantWithBusyPool()
    {
        Scene("1_3");
        int done = 0;
        DialogSequence ouch = Singleton<StringManager>.Instance.GetDialogSequence("D_ouch");
        // The first play reuses the same sequence object that is queued below; the other three
        // plays fetch "D_ouch" again. Five callbacks are set up, yet within 200 frames exactly
        // four must run, and the queue must end empty.
        for (int i = 0; i < 4; i++)
        {
            dialogs.PlayInstantSequence(i == 0 ? ouch : Singleton<StringManager>.Instance.GetDialogSequence("D_ouch"), null, s => done++);
        }
        Assert.True(dialogs.IsPlaying());
        dialogs.QueueSequence(ouch, null, s => done++);
        EngineHost.Frames(200);
        Assert.Equal(4, done);
        Assert.Empty(Get<List<DialogCanvas.SequenceState>>(dialogs, "_queuedSequences"));
        Assert.False(dialogs.IsPlaying());
    }

    [Fact]
    public void Interactable()
    {
        Scene("1_3");
        Assert.False(dialogs.HasEndLevelDialogs());
        // FidgetCount is static, so it is reset before the two taps are counted.
        LevelInteractable.FidgetCount = 0;
        foreach (string id in new[] { "nope", "D_glass_break" })
        {
            DialogInteractable tap = Add<DialogInteractable>(id);
            Set(tap, "_triggerOnTap", true);
            Set(tap, "_dialogSequenceId", id);
            tap.OnPointerDown(new PointerEventData(null));
            EngineHost.Frame();
        }
        // The huey pool at (0, 3.5) puts the dialog at (0, 5); the test checks both its italic
        // style and the count of two taps.
        Text text = Shown(new Vector2(0, 3.5f), "huey");
        Assert.Equal("Oops... that was glass.", text.text);
        Assert.Equal(FontStyle.Italic, text.fontStyle);
        Assert.Equal(2, LevelInteractable.FidgetCount);
    }
}
