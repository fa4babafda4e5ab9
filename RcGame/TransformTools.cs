using UnityEngine;

public static class TransformTools
{
    public static void X(Transform transform, float x)
    {
        Vector3 position = transform.position;
        position.x = x;
        transform.position = position;
    }

    /// <summary>
    /// Sets the world x and y and keeps z.
    /// </summary>
    public static void XY(Transform transform, Vector2 xy)
    {
        XY(transform, xy.x, xy.y);
    }

    public static void XY(Transform transform, float x, float y)
    {
        Vector3 position = transform.position;
        position.x = x;
        position.y = y;
        transform.position = position;
    }

    public static void LocalZ(this Transform transform, float z)
    {
        Vector3 position = transform.localPosition;
        position.z = z;
        transform.localPosition = position;
    }

    /// <summary>
    /// Copies the world position and rotation and the local scale.
    /// </summary>
    public static void CopyTransformTo(Transform source, Transform target)
    {
        target.position = source.position;
        target.rotation = source.rotation;
        target.localScale = source.localScale;
    }

    public static void SetLocalTransformData(Transform transform, TransformData data)
    {
        transform.localPosition = data.LocalPosition;
        transform.localRotation = data.LocalRotation;
        transform.localScale = data.LocalScale;
    }
}
