using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the level's objects: GameControl calls BeginPlay on each once the level begins, in
/// SerializableOrder (lowest first).
/// </summary>
public class LevelSerializable : MonoBehaviour
{
    protected Camera _mainCamera;

    public Camera MainCamera
    {
        get
        {
            if (!_mainCamera)
            {
                _mainCamera = Camera.main;
            }
            return _mainCamera;
        }
    }

    protected virtual int SerializableOrder
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// SerializableOrder, for GameControl to sort by.
    /// </summary>
    internal int PlayOrder
    {
        get
        {
            return SerializableOrder;
        }
    }

    public virtual void BeginPlay()
    {
    }

    /// <summary>
    /// The collider's paths as {"paths": [[x0, y0, x1, y1, ...], ...]} in its local units.
    /// </summary>
    public static JSONObject SerializePolygonCollider2D(PolygonCollider2D collider)
    {
        JSONObject paths = JSONObject.arr;
        for (int i = 0; i < collider.pathCount; i++)
        {
            JSONObject path = JSONObject.arr;
            foreach (Vector2 point in collider.GetPath(i))
            {
                path.Add(point.x);
                path.Add(point.y);
            }
            paths.Add(path);
        }

        JSONObject json = JSONObject.obj;
        json.AddField("paths", paths);
        return json;
    }

    /// <summary>
    /// Replaces the collider's paths with those of json, as written by SerializePolygonCollider2D.
    /// </summary>
    public static void DeserializePolygonCollider2D(JSONObject json, PolygonCollider2D collider)
    {
        List<JSONObject> paths = json["paths"].list;
        collider.pathCount = paths.Count;
        for (int i = 0; i < paths.Count; i++)
        {
            List<JSONObject> coordinates = paths[i].list;
            Vector2[] points = new Vector2[coordinates.Count / 2];
            for (int j = 0; j < points.Length; j++)
            {
                points[j] = new Vector2(coordinates[2 * j].n, coordinates[2 * j + 1].n);
            }
            collider.SetPath(i, points);
        }
    }
}
