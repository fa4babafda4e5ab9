/*
 * Triggers three LevelInteractable kinds: one by a tap, one by a drawing object entering it, and
 * one by a bee moving past. It checks that each tween reaches its target and comes back, that the
 * move-past kind stays idle until the level plays, and the shared fidget count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InteractableTests : SceneTest
{
    /// <summary>
    /// Fields come as name-then-value pairs, so the list needs an even length.
    /// </summary>
    private static T Kind<T>(params object[] fields) where T : LevelInteractable
    {
        T kind = Add<T>("K");
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(kind, (string)fields[i], fields[i + 1]);
        }
        return kind;
    }

    /// <summary>
    /// Each call adds a fresh BoxCollider2D to the other object and delivers it as the trigger
    /// argument.
    /// </summary>
    private static void Touch(Component kind, GameObject other) => kind.gameObject.SendMessage("OnTriggerEnter2D", other.AddComponent<BoxCollider2D>());

    private static void Tap(LevelInteractable kind) => kind.OnPointerDown(new PointerEventData(null));

    [Fact]
    public void KindsTweenWithinLimits()
    {
        GameControl game = Level(out BeeScript blue, out _);
        Transform moved = Add<Transform>("M", Vector3.up), bounced = Add<Transform>("B"), flipped = Add<Transform>("F");
        MoveInteractable move = Kind<MoveInteractable>("_triggerOnTap", true, "_moveTarget", moved, "_moveOffset", Vector3.up, "_moveTime", 0.2f, "_returnTime", 0.2f, "_maxTriggerCount", 2);
        BounceScaleInteractable bounce = Kind<BounceScaleInteractable>("_triggerOnDraw", true, "_target", bounced, "_scale", Vector3.one, "_bounceTime", 0.2f, "_vibrato", 1);
        FlipInteractable flip = Kind<FlipInteractable>("_triggerOnMovePast", true, "_flipTarget", flipped, "_flipAmount", new Vector3(0, 0, 90), "_flipTime", 0.2f);
        EngineHost.Frames(2);
        Touch(flip, blue.gameObject);
        Tap(move);
        GameObject fb = Add<FeedbackScript>("Fb").gameObject;
        Touch(bounce, fb);
        Touch(bounce, fb);
        EngineHost.Frames(5);
        Assert.True(bounced.localScale.x > 1);
        EngineHost.Frames(5);
        // The start y of 1 plus the offset of 1 gives 2.
        Assert.Equal(2, moved.position.y, 3);
        Assert.Equal(Vector3.one, bounced.localScale);
        // The flip touched before Play has not turned yet.
        Assert.Equal(0, flipped.eulerAngles.z);
        LevelPlayTests.Draw(blue);
        game.Play();
        Touch(flip, blue.gameObject);
        EngineHost.Frames(20);
        // After the 0.2 second return the moved object is back at its start height of 1.
        Assert.Equal(1, moved.position.y, 3);
        Assert.Equal(90, flipped.eulerAngles.z, 2);
        Tap(move);
        EngineHost.Frames(30);
        Tap(move);
        Assert.Equal(4, LevelInteractable.FidgetCount);
    }
}
