using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pressing erases the path of every bee whose path passes near the pressed point.
/// </summary>
public class PathEraser : MonoBehaviour
{
    [SerializeField]
    private float _eraseDistance = 0.5f;

    public void SetManualMouseDown(Vector2 screenPosition)
    {
        Vector2 point = Camera.main.ScreenToWorldPoint(screenPosition);
        foreach (BeeScript bee in GameControl.Instance.bees)
        {
            if (PassesNear(bee.DisplayTouchPositions, point))
            {
                bee.ResetPath();
            }
        }
    }

    /// <summary>
    /// The press already erased; the release has nothing left to do.
    /// </summary>
    public void SetManualMouseUp(Vector2 screenPosition)
    {
    }

    private bool PassesNear(List<Vector3> path, Vector2 point)
    {
        for (int i = 0; i < path.Count; i++)
        {
            // The point's distance to the segment from point i to the next (a single point at the
            // end).
            Vector2 start = path[i];
            Vector2 segment = (Vector2)path[Mathf.Min(i + 1, path.Count - 1)] - start;
            float t = segment.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(point - start, segment) / segment.sqrMagnitude) : 0f;
            if (Vector2.Distance(start + segment * t, point) <= _eraseDistance)
            {
                return true;
            }
        }
        return false;
    }
}
