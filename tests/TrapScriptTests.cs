/*
 * Builds traps inside a started level and checks the collider each one stretches between its two
 * points, the fences and mist it spawns, and how deactivating, restoring and recolouring change
 * them.
 */
using UnityEngine;
using Xunit;

public class TrapScriptTests : SceneTest
{
    /// <summary>
    /// Parents LeftPoint, RightPoint and Collider children under the trap and gives it fence and
    /// mist prefabs; the mist gradient has four colour keys, so key 2 exists to be read.
    /// </summary>
    public static TrapScript Trap(Vector3 left, Vector3 right)
    {
        GameObject go = Add<SpriteRenderer>("Trap").gameObject;
        Add<Transform>("LeftPoint", left, go.transform);
        Add<Transform>("RightPoint", right, go.transform);
        Add<Transform>("Collider", default, go.transform);
        TrapScript trap = go.AddComponent<TrapScript>();
        trap.fencePrefab = EngineHost.NewPrefab("Fence");
        trap.fencePrefab.AddComponent<SpriteRenderer>();
        trap.fencePrefab.AddComponent<Animator>();
        trap._mistPrefab = EngineHost.NewPrefab("Mist");
        trap._mistPrefab.AddComponent<ParticleSystemRenderer>();
        var col = trap._mistPrefab.AddComponent<ParticleSystem>().colorOverLifetime;
        col.color = new Gradient { colorKeys = new GradientColorKey[4] };
        return trap;
    }

    private static BoxCollider2D Box(TrapScript trap) => trap.GetComponentInChildren<BoxCollider2D>();

    [Fact]
    public void TrapBuildsAndSwitches()
    {
        Level(out _, out _);
        TrapScript trap = Trap(new Vector3(-1, 1), new Vector3(1, -1)), rising = Trap(-Vector3.one, Vector3.one);
        rising.RestoreState();
        EngineHost.Frames(2);
        BoxCollider2D box = Box(trap);
        Assert.Equal(Vector3.zero, box.transform.position);
        // From (-1, 1) to (1, -1), the box sits at the midpoint, is turned -45° (read back as 315)
        // and spans √8 ≈ 2.83; the rising trap gives 45°.
        Assert.Equal(315, box.transform.eulerAngles.z, 2);
        Assert.Equal(45, Box(rising).transform.eulerAngles.z, 2);
        Assert.Equal("(2.83, 0.20)", box.size.ToString());
        Assert.Equal(Tags.ENEMY, box.tag);
        Animator[] fences = trap.GetComponentsInChildren<Animator>();
        ParticleSystem[] mist = trap.GetComponentsInChildren<ParticleSystem>();
        Assert.Equal(6, fences.Length);
        trap.DeactivateTrap();
        Assert.False(box.enabled || mist[5].isPlaying);
        trap.RestoreState();
        Assert.True(box.enabled && mist[5].isPlaying);
        Assert.Equal("fenceUp goingDown goingUp", string.Join(" ", fences[5].Triggers));
        trap.UpdateFenceColour(Color.red);
        trap.UpdateMistColour(new Color(0.5f, 0.8f, 0.2f), null);
        Assert.Equal(Color.red, fences[5].GetComponent<SpriteRenderer>().color);
        // The expected key is the given colour times 1.3, with green's 1.04 held at 1.
        Assert.Equal(new Color(0.65f, 1, 0.26f), mist[5].colorOverLifetime.color.gradient.colorKeys[2].color);
    }
}
