/*
 * Checks the credits canvas's scroll and exit paths, the gating of AbstractSelectionButton clicks,
 * and the console output of the version check on each platform. A SoundManager with two distinct
 * clips lets each test read the AudioSource's clip to tell which sound, if any, a call played.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    private readonly AudioClip[] _clips = { new AudioClip(), new AudioClip() };

    /// <summary>
    /// A minimal subclass whose only behaviour is counting callbacks, so the base class's gating
    /// can be observed.
    /// </summary>
    private class Button : AbstractSelectionButton
    {
        public int Clicks;

        public override void InitButton(int number)
        {
        }

        public override void OnMouseDownCallback()
        {
            Clicks++;
        }
    }

    private AudioSource Sound()
    {
        SoundManager sound = Add<SoundManager>("Sound");
        Set(sound, "_clips", _clips);
        return sound.GetComponent<AudioSource>();
    }

    [Fact]
    public void Credits()
    {
        AudioSource audio = Sound();
        Image fade = Add<Image>("Fade");
        fade.SetAlpha(0f);
        fade.gameObject.AddComponent<ScreenFade>();
        CreditsCanvasScript credits = Add<Canvas>(CanvasPrefabString.CREDITSCANVAS).gameObject.AddComponent<CreditsCanvasScript>();
        Transform names = Add<Transform>("Names");
        Set(credits, "creditsObj", names.gameObject);
        Set(credits, "speed", 5f);
        Set(credits, "dist", 10f);
        Add<UIDisplayScript>("UI");
        EngineHost.Frames(50);
        Assert.InRange(names.position.y, 1f, 9.9f);
        Press("key:Escape");
        EngineHost.Frames(49);
        // Escape on the default platform leaves the credits running and plays nothing, and the
        // names stop at the dist value of 10.
        Assert.Equal(10f, names.position.y);
        Assert.Null(audio.clip);
        Application.platform = RuntimePlatform.Android;
        Press("key:Escape");
        Assert.Same(_clips[1], audio.clip);
        audio.clip = null;
        Press("Cancel");
        // Cancel starts the fade out, and the canvas is deactivated within 27 frames.
        Assert.InRange(fade.color.a, 0.1f, 0.99f);
        Assert.True(credits.gameObject.activeSelf);
        EngineHost.Frames(27);
        Assert.False(credits.gameObject.activeSelf);
        EngineHost.Frames(33);
        credits.OnClickCreditsBackMenu();
        Assert.Null(audio.clip);
        EngineHost.Frames(5);
        Assert.Equal(0f, fade.color.a);
        // The first back click after the fade plays nothing, and the second plays clip 1.
        credits.OnClickCreditsBackMenu();
        Assert.Same(_clips[1], audio.clip);
    }

    [Fact]
    public void SelectionButton()
    {
        AudioSource audio = Sound();
        ThemesManager themes = Add<ThemesManager>("Themes");
        Button button = Add<Button>("Button");
        button.OnMouseDown();
        button.IsActivated = themes.isTransitioning = true;
        button.OnMouseDown();
        // Neither a press before activation nor one during a theme transition calls the callback
        // or plays a sound.
        Assert.True(button.Clicks == 0 && audio.clip == null);
        themes.isTransitioning = false;
        button.OnMouseDown();
        Assert.Equal(1, button.Clicks);
        Assert.Same(_clips[0], audio.clip);
    }

    [Fact]
    public void CheckVersion()
    {
        // Console output is redirected to a StringWriter and restored before the assertion runs.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        foreach (RuntimePlatform p in new[] { RuntimePlatform.WindowsPlayer, RuntimePlatform.Android, RuntimePlatform.PS4 })
        {
            Application.platform = p;
            RcChecker.RcCheck.CheckVersion();
            log.Write(p + ";");
        }
        Console.SetOut(console);
        // PS4 writes nothing, while Windows and Android each print the same version line.
        Assert.Equal("WindowsPlayer;RcCheckV:0.8_i\nAndroid;RcCheckV:0.8_i\nPS4;", log.ToString());
    }
}
