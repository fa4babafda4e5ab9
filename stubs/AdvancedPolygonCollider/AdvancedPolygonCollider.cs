// Stand-in for DigitalRuby's AdvancedPolygonCollider: traces the outlines of the opaque pixels of its
// SpriteRenderer's sprite into the PolygonCollider2D on the same object whenever the sprite changes.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.AdvancedPolygonCollider
{
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(PolygonCollider2D))]
    public class AdvancedPolygonCollider : MonoBehaviour
    {
        // Edge directions 0..3 are right, up, left, down. The edge of direction d on a pixel's side
        // starts at corner (x + StartX[d], y + StartY[d]) and keeps the pixel on its left.
        private static readonly int[] StepX = { 1, 0, -1, 0 };
        private static readonly int[] StepY = { 0, 1, 0, -1 };
        private static readonly int[] StartX = { 0, 1, 1, 0 };
        private static readonly int[] StartY = { 0, 0, 1, 1 };

        public bool RunInPlayMode;

        /// <summary>
        /// How far, in pixels, the simplified outline may stray from the traced one.
        /// </summary>
        public int DistanceThreshold;

        private Sprite _lastSprite;

        private void Update()
        {
            Sprite sprite = GetComponent<SpriteRenderer>().sprite;
            if (!RunInPlayMode || sprite == null || sprite == _lastSprite)
            {
                return;
            }
            _lastSprite = sprite;
            List<Vector2[]> paths = Trace(sprite);
            PolygonCollider2D polygon = GetComponent<PolygonCollider2D>();
            polygon.pathCount = paths.Count;
            for (int i = 0; i < paths.Count; i++)
            {
                polygon.SetPath(i, paths[i]);
            }
        }

        /// <summary>
        /// One closed path per outline (outer ones counter-clockwise, holes clockwise), in sprite units
        /// from the pivot.
        /// </summary>
        private List<Vector2[]> Trace(Sprite sprite)
        {
            Rect rect = sprite.rect;
            int width = (int)rect.width, height = (int)rect.height, texWidth = sprite.texture.width;
            Color[] pixels = sprite.texture.GetPixels();
            // Opaque pixels with a clear border of one pixel all round.
            int padded = width + 2;
            bool[] opaque = new bool[padded * (height + 2)];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    opaque[(y + 1) * padded + x + 1] = pixels[((int)rect.y + y) * texWidth + (int)rect.x + x].a > 0f;
                }
            }

            // Each opaque pixel side that faces a clear pixel is an edge, kept as a direction bit at its
            // start corner; the clear side of direction d lies one step in direction d + 3.
            int corners = width + 1;
            byte[] edges = new byte[corners * (height + 1)];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int cell = (y + 1) * padded + x + 1;
                    for (int d = 0; d < 4 && opaque[cell]; d++)
                    {
                        if (!opaque[cell + StepX[(d + 3) % 4] + StepY[(d + 3) % 4] * padded])
                        {
                            edges[(y + StartY[d]) * corners + x + StartX[d]] |= (byte)(1 << d);
                        }
                    }
                }
            }

            Vector2 pivot = new Vector2(sprite.pivot.x * width, sprite.pivot.y * height);
            List<Vector2[]> paths = new List<Vector2[]>();
            byte[] used = new byte[edges.Length];
            for (int start = 0; start < edges.Length; start++)
            {
                for (int d = 0; d < 4; d++)
                {
                    if ((edges[start] & ~used[start] & (1 << d)) == 0)
                    {
                        continue;
                    }
                    List<Vector2> loop = Simplify(WalkLoop(edges, used, corners, start, d), DistanceThreshold);
                    if (loop.Count >= 3)
                    {
                        paths.Add(loop.ConvertAll(p => (p - pivot) / sprite.pixelsPerUnit).ToArray());
                    }
                }
            }
            return paths;
        }

        /// <summary>
        /// Follows edges from the start one until it comes round again, keeping only the corners where
        /// the direction changes. Where two edges leave a corner (pixels touching diagonally) it turns
        /// left, so such pixels get separate outlines.
        /// </summary>
        private static List<Vector2> WalkLoop(byte[] edges, byte[] used, int corners, int start, int startDirection)
        {
            List<Vector2> points = new List<Vector2>();
            int corner = start, direction = startDirection, previous = -1;
            do
            {
                if (direction != previous)
                {
                    points.Add(new Vector2(corner % corners, corner / corners));
                }
                used[corner] |= (byte)(1 << direction);
                corner += StepX[direction] + StepY[direction] * corners;
                previous = direction;
                int left = (direction + 1) % 4, right = (direction + 3) % 4;
                direction = (edges[corner] & (1 << left)) != 0 ? left : (edges[corner] & (1 << direction)) != 0 ? direction : right;
            }
            while (corner != start || direction != startDirection);
            if (previous == startDirection)
            {
                // The start corner lies inside a straight run.
                points.RemoveAt(0);
            }
            return points;
        }

        /// <summary>
        /// Douglas-Peucker on the closed loop, from its first point round and back to it.
        /// </summary>
        private static List<Vector2> Simplify(List<Vector2> loop, float threshold)
        {
            int count = loop.Count;
            bool[] keep = new bool[count];
            keep[0] = true;
            Stack<(int, int)> spans = new Stack<(int, int)>();
            spans.Push((0, count));
            while (spans.Count > 0)
            {
                (int from, int to) = spans.Pop();
                int farthest = -1;
                float distance = threshold;
                for (int i = from + 1; i < to; i++)
                {
                    float d = DistanceToSegment(loop[i], loop[from], loop[to % count]);
                    if (d > distance)
                    {
                        distance = d;
                        farthest = i;
                    }
                }
                if (farthest >= 0)
                {
                    keep[farthest] = true;
                    spans.Push((from, farthest));
                    spans.Push((farthest, to));
                }
            }
            List<Vector2> kept = new List<Vector2>();
            for (int i = 0; i < count; i++)
            {
                if (keep[i])
                {
                    kept.Add(loop[i]);
                }
            }
            return kept;
        }

        private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            return Vector2.Distance(p, a + ab * t);
        }
    }
}
