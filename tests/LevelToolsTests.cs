/*
 * Covers smaller level components: the enemy shadow that stands in for a hidden enemy while a bee
 * path is drawn, and DeactivateBoostsScript's four boost options. It also covers a
 * camera-following transform, DisableOnScreenAspect, ExpandContractor's pulse, and the material
 * values set by Gradient3Texture. Each test builds only the objects it needs and steps frames
 * before reading positions, activity or material properties.
 */
using UnityEngine;
using Xunit;
using O = DeactivateBoostsScript.BoostOption;

public class LevelToolsTests : SceneTest
{
    [Fact]
    public void ShadowStandsIn()
    {
        Level(out BeeScript blue, out _);
        GenericEnemyScript enemy = Add<GenericEnemyScript>("E", Vector3.one);
        GameObject go = enemy.gameObject;
        SpriteRenderer look = enemy.EnemyRenderer = go.AddComponent<SpriteRenderer>();
        look.sprite = BlankSprite();
        go.AddComponent<Animator>();
        enemy.Follower = go.AddComponent<DirectMover>();
        EngineHost.Frames(2);
        // Moving the enemy after setup shows that the shadow keeps the earlier position (1, 1, 1)
        // rather than following it.
        go.transform.position = Vector3.zero;
        Transform shadow = GameObject.Find("EShadow_E").transform;
        Assert.Same(look.sprite, shadow.GetComponent<SpriteRenderer>().sprite);
        blue.OnSelected(true);
        Assert.True(look.color.a == 0 && shadow.position == Vector3.one);
        blue.TouchEnd(Vector2.zero);
        // Ending the touch shows the enemy again and parks the shadow at x -9999. A second
        // selection leaves the enemy visible.
        Assert.True(look.color.a == 1 && shadow.position.x == -9999);
        blue.OnSelected(true);
        Assert.Equal(1, look.color.a);
        shadow.position = Vector3.zero;
        blue.ResetPath();
        Assert.Equal(-9999, shadow.position.x);
        Object.Destroy(go);
        Assert.Null(GameObject.Find("EShadow_E"));
        // Selecting once the enemy and its shadow are destroyed must run without error.
        blue.OnSelected(true);
    }

    [Fact]
    public void BoostOptions()
    {
        Add<UIDisplayScript>("UI");
        PlayingCanvasScript canvas = Add<PlayingCanvasScript>("Canvas");
        GameObject left = new GameObject("L"), right = new GameObject("R");
        Set(canvas, "_leftBoostButton", left);
        Set(canvas, "_rightBoostButton", right);
        DeactivateBoostsScript boosts = Add<DeactivateBoostsScript>("Boosts");
        // Each tuple pairs an option with the expected "left right" activeSelf text. Both buttons
        // are reactivated first, so only the option decides the result.
        foreach (var (option, shown) in new[] { (O.NONE, "True True"), (O.BOTH, "False False"), (O.RIGHT, "True False"), (O.LEFT, "False True") })
        {
            left.SetActive(true);
            right.SetActive(true);
            boosts.option = option;
            boosts.BeginPlay();
            Assert.Equal(shown, left.activeSelf + " " + right.activeSelf);
        }
    }

    [Fact]
    public void SmallToolsAct()
    {
        MainCamera().transform.position = new Vector3(5, 2, -10);
        Transform follower = Add<FollowCamX>("F", Vector3.up).transform;
        EngineHost.Frame();
        // The follower takes the camera's x of 5 but keeps its own y of 1 and z of 0.
        Assert.Equal(new Vector3(5, 1), follower.position);
        Assert.NotNull(Add<DrawingRecorder>("Rec").GetComponent<BeeScript>());
        // At height 1080 with the widescreen flag the copy is inactive. At 1440 it stays active
        // with the flag and is inactive without it.
        foreach (var (height, flag, active) in new[] { (1080, true, false), (1440, true, true), (1440, false, false) })
        {
            Screen.height = height;
            GameObject prefab = EngineHost.NewPrefab("A");
            Set(prefab.AddComponent<DisableOnScreenAspect>(), "_disableOnWidescreen", flag);
            Assert.Equal(active, Object.Instantiate(prefab).activeSelf);
        }
    }

    [Fact]
    public void PulseLoopsUntilStopped()
    {
        MeshRenderer mesh = Add<MeshRenderer>("Pulse");
        ExpandContractor pulse = mesh.gameObject.AddComponent<ExpandContractor>();
        Set(pulse, "_minSize", Vector3.one);
        Set(pulse, "_maxSize", 2 * Vector3.one);
        Set(pulse, "_minDuration", 0.2f);
        Set(pulse, "_maxDuration", 0.2f);
        EngineHost.Frames(45);
        // Stop freezes the scale where it is: 1.75 is still there after another frame.
        Assert.Equal(1.75f, mesh.transform.localScale.x, 3);
        pulse.Stop();
        EngineHost.Frame();
        Assert.Equal(1.75f, mesh.transform.localScale.x, 3);
        Assert.Equal("OverUI", mesh.sortingLayerName);
    }

    [Fact]
    public void Gradient3Colours()
    {
        MainCamera();
        SpriteRenderer look = Add<SpriteRenderer>("Bg");
        Gradient3Texture gradient = look.gameObject.AddComponent<Gradient3Texture>();
        Set(gradient, "_spriteRenderer", look);
        Set(gradient, "_topColor", Color.red);
        Set(gradient, "_middleColor", Color.green);
        Set(gradient, "_bottomColor", Color.blue);
        Set(gradient, "_initialOffset", 0.3f);
        EngineHost.Frame();
        Material m = look.material;
        Assert.Equal(new[] { Color.red, Color.green, Color.blue }, new[] { m.GetColor("_ColorTop"), m.GetColor("_ColorMid"), m.GetColor("_ColorBot") });
        Assert.Equal(0.3f, m.GetFloat("_Middle"));
    }
}
