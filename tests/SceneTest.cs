using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine and builds its scene in code, as the editor would.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        EngineHost.Reset();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    protected static T Add<T>(string name, Vector3 position = default(Vector3), Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>
    /// Sets a serialized field as the editor would.
    /// </summary>
    protected static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)Field(target, field).GetValue(target);
    }

    private static FieldInfo Field(object target, string field)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                return info;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>
    /// Down in one frame, up in the next.
    /// </summary>
    protected static void Press(string button)
    {
        Input.PressButton(button);
        EngineHost.Frame();
        Input.ReleaseButton(button);
        EngineHost.Frame();
    }

    protected static Sprite BlankSprite()
    {
        return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    }

    protected static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera", new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        return camera;
    }

    /// <summary>
    /// A level with the main camera, GameControl, the blue bee at (-4, -2) and the red one at (4, -2),
    /// UIDisplayScript and IntroManager. Two frames later the level has begun.
    /// </summary>
    protected static GameControl Level(out BeeScript blue, out BeeScript red)
    {
        MainCamera();
        Add<UIDisplayScript>("UIDisplay");
        Add<StringManager>("StringManager");
        GameControl control = Add<GameControl>("GameControl");
        blue = Bee(Tags.BLUE, new Vector3(-4, -2, 0));
        red = Bee(Tags.RED, new Vector3(4, -2, 0));
        GameObject intro = new GameObject("IntroManager");
        intro.SetActive(false);
        IntroManager introManager = intro.AddComponent<IntroManager>();
        Set(introManager, "_hintText", intro.AddComponent<Text>());
        Set(introManager, "_hintBox", intro.GetComponent<RectTransform>());
        intro.SetActive(true);
        return control;
    }

    protected static BeeScript Bee(string tag, Vector3 position)
    {
        BeeScript bee = Add<BeeScript>(tag, position);
        bee.tag = tag;
        bee.gameObject.AddComponent<DirectMover>();
        return bee;
    }
}
