using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the level creator's grid and paints its triangles: each square of _rows x _cols is split
/// by its diagonal into a LeftDown triangle (column col * 2) and a RightUp one (col * 2 + 1).
/// </summary>
public class MMPainter : MonoBehaviour
{
    public Color _hoverColour = new Color(1f, 0.9f, 0.2f);
    public Color _emptyColour = new Color(0.5f, 0.5f, 0.5f);
    public Color _walkableColour = new Color(0.2f, 0.8f, 0.2f);
    public Color _unwalkableColour = new Color(0.8f, 0.2f, 0.2f);

    public int _rows = 10;
    public int _cols = 16;
    public float _cellSize = 1f;

    /// <summary>
    /// The triangles' material; a Sprites/Default material when none is set.
    /// </summary>
    public Material DefaultMaterial;

    private readonly Dictionary<(int, int), MMTriangle> _triangles = new Dictionary<(int, int), MMTriangle>();

    private static MMPainter _instance;

    public static MMPainter Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// True from a paint action until EndAction, i.e. during a stroke.
    /// </summary>
    public bool IsActionOngoing { get; private set; }

    private void Awake()
    {
        _instance = this;
        if (!DefaultMaterial)
        {
            DefaultMaterial = new Material(Shader.Find("Sprites/Default"));
        }
    }

    private void Start()
    {
        for (int row = 0; row < _rows; row++)
        {
            for (int col = 0; col < _cols; col++)
            {
                MMTriangle leftDown = CreateTriangle(row, col * 2, MMTriangle.TriangleType.LeftDown);
                MMTriangle rightUp = CreateTriangle(row, col * 2 + 1, MMTriangle.TriangleType.RightUp);

                // The diagonal joins the two halves; the left and bottom edges meet the RightUp
                // halves of the squares already built there.
                leftDown.Right = rightUp;
                rightUp.Left = leftDown;
                if (col > 0)
                {
                    MMTriangle leftSquare = _triangles[(row, col * 2 - 1)];
                    leftDown.Left = leftSquare;
                    leftSquare.Right = leftDown;
                }
                if (row > 0)
                {
                    MMTriangle belowSquare = _triangles[(row - 1, col * 2 + 1)];
                    leftDown.Bottom = belowSquare;
                    belowSquare.Top = leftDown;
                }
            }
        }

        foreach (MMTriangle triangle in _triangles.Values)
        {
            triangle.BeginPlay();
            triangle.SetColour(_emptyColour);
            triangle.CurrentState = MMTriangle.TriangleState.Unwalkable;
        }
    }

    /// <summary>
    /// Places the triangle in the square of row and col / 2, the grid centred on the painter.
    /// </summary>
    private MMTriangle CreateTriangle(int row, int col, MMTriangle.TriangleType type)
    {
        var go = new GameObject("Triangle_" + row + "_" + col);
        go.transform.SetParent(transform, false);
        go.transform.localPosition = new Vector3((col / 2 - _cols * 0.5f) * _cellSize, (row - _rows * 0.5f) * _cellSize, 0f);

        float s = _cellSize;
        var mesh = new Mesh();
        // Clockwise as seen by the camera: the lower-left half, or the upper-right half.
        if (type == MMTriangle.TriangleType.LeftDown)
        {
            mesh.vertices = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(0f, s, 0f), new Vector3(s, 0f, 0f) };
        }
        else
        {
            mesh.vertices = new Vector3[] { new Vector3(0f, s, 0f), new Vector3(s, s, 0f), new Vector3(s, 0f, 0f) };
        }
        mesh.triangles = new int[] { 0, 1, 2 };
        go.AddComponent<MeshFilter>().mesh = mesh;
        go.AddComponent<MeshRenderer>();

        var triangle = go.AddComponent<MMTriangle>();
        triangle.Row = row;
        triangle.Col = col;
        triangle.FixedTriangleType = type;
        triangle._hoverColour = _hoverColour;
        triangle._walkableColour = _walkableColour;
        triangle._unwalkableColour = _unwalkableColour;
        _triangles[(row, col)] = triangle;
        return triangle;
    }

    /// <summary>
    /// Paints the triangle at row and col: button 0 walkable, 1 unwalkable.
    /// </summary>
    public void PerformAction(int row, int col, int button, bool isNewAction)
    {
        MMTriangle triangle = _triangles[(row, col)];
        IsActionOngoing = true;
        if (button == 0)
        {
            triangle.SetWalkable();
        }
        else if (button == 1)
        {
            triangle.SetUnwalkable();
        }
    }

    public void EndAction()
    {
        IsActionOngoing = false;
    }
}
