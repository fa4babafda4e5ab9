/*
 * Exercises the crystal HUD against a scene built by Hud(), which wires a SoundManager, a canvas
 * and the indicator's fill images. The tests then step frames and check fades, scales and clipping
 * values, and which sound clip each call leaves on the shared AudioSource. Crystals walks through
 * the normal-crystal sequence and the distance crystal's empty and fill animations. Display checks
 * Initialize, Reset and Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    /// <summary>
    /// Slots 0 and 1 stay null. The assertions compare slots 2 to 4 with Assert.Same, so each of
    /// those must be a separate instance.
    /// </summary>
    private readonly AudioClip[] _clips = { null, null, new AudioClip(), new AudioClip(), new AudioClip() };
    private AudioSource _audio;

    private CrystalIndicator Hud()
    {
        SoundManager sound = Add<SoundManager>("Sound");
        Set(sound, "_clips", _clips);
        _audio = sound.GetComponent<AudioSource>();
        Transform canvas = Add<Canvas>("Hud").transform;
        CrystalIndicator hud = canvas.gameObject.AddComponent<CrystalIndicator>();
        // The first fill starts at (3, 4, 0) under a "Back" image, so later checks can see it
        // pulled back to the anchor and the back image faded out.
        hud._crystal1Fill = Add<Image>("Fill1", new Vector3(3, 4, 0), Add<Image>("Back", default, canvas).transform);
        hud._crystal2Fill = Add<Image>("Fill2", default, canvas);
        // The distance fill shares its GameObject with the clipping effect, and the tests read
        // that effect's _ClipUp value to follow the fill.
        hud._distanceFill = Add<_2dxFX_Clipping>("Distance", default, canvas).gameObject.AddComponent<Image>();
        hud._distanceOutline = Add<Image>("Outline", default, canvas);
        EngineHost.Frame();
        return hud;
    }

    [Fact]
    public void Crystals()
    {
        CrystalIndicator hud = Hud();
        RectTransform fill1 = hud._crystal1Fill.rectTransform;
        hud.AddNormalCrystal();
        Assert.Same(_clips[3], _audio.clip);
        Assert.NotNull(GameObject.Find("Effect_LowerShine"));
        EngineHost.Frames(21);
        Assert.Equal(0f, fill1.parent.GetComponent<Image>().color.a);
        EngineHost.Frames(21);
        Assert.Equal(Vector2.zero, fill1.anchoredPosition);
        Assert.Equal(1.1f, fill1.localScale.x);
        hud.AddNormalCrystal();
        Assert.Same(_clips[4], _audio.clip);
        // Clearing the clip shows whether the third AddNormalCrystal plays anything; the clip
        // stays null, so it plays nothing.
        _audio.clip = null;
        hud.AddNormalCrystal();
        Assert.Null(_audio.clip);
        EngineHost.Frames(41);
        Assert.Equal(1f, hud._crystal2Fill.transform.localScale.y);
        _2dxFX_Clipping clip = hud._distanceFill.GetComponent<_2dxFX_Clipping>();
        hud.EmptyDistanceCrystal();
        Assert.Equal(1f, clip._ClipUp);
        EngineHost.Frames(26);
        Assert.Equal(0.3f, hud._distanceOutline.color.g);
        hud.FillDistanceCrystal();
        Assert.Same(_clips[2], _audio.clip);
        EngineHost.Frames(18);
        // Midway through the fill the clip value sits strictly between 1 and 0, and 18 frames
        // later it has reached 0.
        Assert.InRange(clip._ClipUp, 0.01f, 0.99f);
        EngineHost.Frames(18);
        Assert.Equal(0f, clip._ClipUp);
    }

    [Fact]
    public void Display()
    {
        CrystalIndicator hud = Hud();
        Image fill1 = hud._crystal1Fill;
        Text text = Add<Text>("Text", default, hud.transform);
        hud.Initialize();
        Assert.All(hud.GetComponentsInChildren<Image>(true), i => Assert.Equal(0f, i.color.a));
        Add<ResourceScript>("Resources");
        hud.AddNormalCrystal();
        hud.AddNormalCrystal();
        EngineHost.Frames(41);
        hud.Reset();
        Assert.Equal(1f, fill1.transform.parent.GetComponent<Image>().color.a);
        Assert.Equal(Vector3.zero, fill1.transform.localScale + hud._crystal2Fill.transform.localScale);
        hud.AddNormalCrystal();
        Assert.Same(_clips[3], _audio.clip);
        hud.Hide();
        Assert.Equal(0f, text.color.a + fill1.color.a);
    }
}
