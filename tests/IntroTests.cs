/*
 * Drives each intro script through its queue of hints. The hint text is read from IntroManager's
 * private field, and Enter advances to the next hint. It checks that drawing stays disabled while
 * hints show and is enabled afterwards. Check holds the shared per-hint loop, and Intro resets the
 * engine first, so several intros can run one after another in a single test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroTests : SceneTest
{
    private static Text Hint()
    {
        return Get<Text>(IntroManager.Instance, "_hintText");
    }

    private static T Intro<T>(out GameControl control) where T : Component
    {
        EngineHost.Reset();
        control = Level(out _, out _);
        return Add<T>("Intro");
    }

    /// <summary>
    /// For each expected hint prefix it waits 28 frames, then expects the highlighted renderer on
    /// the UI sorting layer and drawing off, and presses Enter. After the last hint the renderer
    /// must be back on Default. With lit null, both sides of each layer check are null.
    /// </summary>
    private static void Check(GameControl control, SpriteRenderer lit, params string[] hints)
    {
        foreach (string hint in hints)
        {
            EngineHost.Frames(28);
            Assert.StartsWith(hint, Hint().text);
            Assert.Equal(lit ? SortingLayers.UI : null, lit?.sortingLayerName);
            Assert.False(control.GetCanDraw());
            Press("Enter");
        }
        Assert.Equal(lit ? "Default" : null, lit?.sortingLayerName);
        Assert.True(control.GetCanDraw());
    }

    [Fact]
    public void Intro1_7MovesRedBee()
    {
        GameControl control = Level(out BeeScript blue, out BeeScript red);
        Add<Transform>("Sprite", default, red.transform);
        Intro1_7 intro = Add<Intro1_7>("Intro");
        intro.redEnd = intro.blueEnd = Add<EndPointScript>("End");
        // With French selected, the hints are matched by their French openings.
        Singleton<StringManager>.Instance.SetLanguage("Francais");
        EngineHost.Frames(30);
        Assert.StartsWith("Voici", Hint().text);
        Assert.Equal(Vector3.zero, red.transform.position);
        Assert.False(blue.GetComponent<LineRenderer>().enabled);
        Press("Enter");
        Check(control, null, "Dessine", "Chaque");
        Assert.Equal(new Vector3(4, -2, 0), red.transform.position);
        Assert.Equal(-3.23f, Hint().transform.position.y);
        Assert.True(blue.GetComponent<LineRenderer>().enabled);
    }

    [Fact]
    public void OtherIntrosQueueTheirHints()
    {
        Intro1_3 first = Intro<Intro1_3>(out GameControl control);
        first.enemy = Add<SpriteRenderer>("Enemy").gameObject.AddComponent<GenericEnemyScript>();
        Check(control, first.enemy.GetComponent<SpriteRenderer>(), "Watch out");
        Intro2_1 mist = Intro<Intro2_1>(out control);
        mist.button = Add<Transform>("Button").gameObject;
        Check(control, Add<SpriteRenderer>("Sprite", default, mist.button.transform), "The mist");
        Intro<IntroBoost>(out control);
        EngineHost.Frames(10);
        // IntroBoost keeps its hint hidden for the first 10 frames before the queue starts.
        Assert.False(Hint().enabled);
        Check(control, null, "A boost", "Use the boost");
        IntroFreeze freeze = Intro<IntroFreeze>(out control);
        Transform power = Add<Transform>("PowerUp");
        Add<Transform>("Top", default, power);
        Set(freeze, "stopPowerUp", power.gameObject);
        Check(control, Add<SpriteRenderer>("Base", default, power), "Take the frost");
        Assert.Equal(40f, Get<RectTransform>(IntroManager.Instance, "_hintBox").sizeDelta.y);
    }

    [Fact]
    public void RestartOnlyEnablesDrawing()
    {
        IntroBoost intro = Intro<IntroBoost>(out GameControl control);
        Application.LoadLevel("1_1");
        DialogCanvas dialogs = DialogCanvasTests.Canvas();
        Add<Image>("Fade").gameObject.AddComponent<ScreenFade>();
        EngineHost.Frames(60);
        Assert.False(dialogs.IsPlaying());
        Press("Enter");
        EngineHost.Frames(30);
        Press("Enter");
        Assert.True(dialogs.IsPlaying());
        // Heavy damage ends the run. After the restart, drawing is enabled and neither the intro
        // nor its hint is active.
        control.TakeDamage(1000);
        EngineHost.Frames(100);
        Assert.True(control.GetCanDraw());
        Assert.False(IntroManager.Instance.IntroOngoing || Hint().enabled);
        PlayerPrefs.DeleteAll();
        // With prefs wiped and no IntroManager left, StartIntro does nothing but turn drawing back
        // on. The test forces _canDraw off first so it can see that.
        Object.Destroy(IntroManager.Instance.gameObject);
        Set(control, "_canDraw", false);
        intro.StartIntro();
        Assert.True(control.GetCanDraw());
    }
}
