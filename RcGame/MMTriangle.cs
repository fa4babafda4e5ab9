/*
 * One cell of the editor's triangle grid, identified by row and column, with a walkable or
 * unwalkable state, a colour and links to its four neighbours. Pointer events go to
 * MMPainter.Instance.PerformAction with the cell's row and column and a button index (0 for left,
 * 1 for right), and pointer-up calls EndAction. When no button is held, entering a cell shows a
 * hover colour on the renderer only, and leaving puts back the colour saved on entry.
 * _currentColour tracks the painted colour apart from the material colour, and MMSaver reads both
 * when capturing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MMTriangle : LevelSerializable, IPointerClickHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public Color _hoverColour;
    public Color _walkableColour;
    public Color _unwalkableColour;
    public Color _currentColour;
    private Color _previousColour;

    private Material _material;
    private MeshRenderer _renderer;

    [SerializeField]
    private TriangleType _triangleType;
    [SerializeField]
    private TriangleState _currentState;
    public enum TriangleState
    {
        Unwalkable = 0,
        Walkable = 1
    };

    public enum TriangleType
    {
        LeftDown = 0,
        RightUp = 1,
        LeftUp = 2,
        RightDown = 3
    }

    [SerializeField]
    private int _row;
    [SerializeField]
    private int _col;

    public int Row
    {
        get
        {
            return _row;
        }
        set
        {
            _row = value;
        }
    }
    public int Col
    {
        get
        {
            return _col;
        }
        set
        {
            _col = value;
        }
    }

    public TriangleType FixedTriangleType
    {
        get
        {
            return _triangleType;
        }	
        set
        {
            _triangleType = value;
        }
    }

    // Adjacents
    [SerializeField]
    public MMTriangle Left;
    [SerializeField]
    public MMTriangle Right;
    [SerializeField]
    public MMTriangle Top;
    [SerializeField]
    public MMTriangle Bottom;

    public Color CurrentColour
    {
        get
        {
            return _currentColour;
        }
    }

    public Color CurrentRendererColour
    {
        get
        {
            return _renderer.material.color;
        }
    }

    public TriangleState CurrentState
    {
        get
        {
            return _currentState;
        }
        set
        {
            _currentState = value;
        }
    }

    /// <summary>
    /// Triangles are equal when row and column match, whatever object they are. The hash is
    /// row*10000+col, so row 3, column 7 gives 30007, and equal triangles always share a hash.
    /// </summary>
    public class MMTriangleComparer : IEqualityComparer<MMTriangle>
    {
        public bool Equals(MMTriangle x, MMTriangle y)
        {
            return x._row == y._row && x._col == y._col;
        }

        public int GetHashCode(MMTriangle obj)
        {
            return obj._row * 10000 + obj._col;
        }
    }

    void Awake()
    {
        // The renderer is cached here, so SetColour and the hover methods need Awake to have run.
        _renderer = GetComponent<MeshRenderer>();
    }

    public override void BeginPlay()
    {
        base.BeginPlay();
        InitializeTriangle();
    }

    public void InitializeTriangle()
    {

        // Each call adds another MeshCollider shaped like this triangle's mesh.
        var meshCollider = gameObject.AddComponent<MeshCollider>();
        // assign mesh to mesh collider
        var meshFilter = GetComponent<MeshFilter>();
        meshCollider.sharedMesh = meshFilter.mesh;

        var meshRenderer = GetComponent<MeshRenderer>();
        // Every triangle starts with the painter's shared material. Reading _renderer.material
        // later gives each triangle its own copy, so colouring one leaves the others unchanged.
        meshRenderer.material = MMPainter.Instance.DefaultMaterial;
    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }

    /// <summary>
    /// Only OnDrag calls this, and a middle button does nothing.
    /// </summary>
    public void HandleClick(PointerEventData.InputButton button)
    {
        if (button == PointerEventData.InputButton.Left)
        {
            MMPainter.Instance.PerformAction(_row, _col, 0, true);
        }
        else if (button == PointerEventData.InputButton.Right)
        {
            MMPainter.Instance.PerformAction(_row, _col, 1, true);
        }
    }

    public void SetColour(Color newColour)
    {
        _renderer.material.color = newColour;
        _currentColour = newColour;
        // Updating _previousColour here as well means a colour set during a hover survives
        // SetHoverStop.
        _previousColour = _currentColour;
    }

    public void SetWalkable()
    {
        _currentState = TriangleState.Walkable;
        SetColour(_walkableColour);
    }

    public void SetUnwalkable()
    {
        _currentState = TriangleState.Unwalkable;
        SetColour(_unwalkableColour);
    }

    public void SetHoverStart()
    {
        // Only the renderer changes, so CurrentColour still holds the painted colour while
        // CurrentRendererColour shows the hover.
        _previousColour = _currentColour;
        _renderer.material.color = _hoverColour;
    }

    public void SetHoverStop()
    {
        SetColour(_previousColour);
    }

    public void SetState(TriangleState state)
    {
        switch (state)
        {
            case TriangleState.Unwalkable:
                SetUnwalkable();
                break;

            case TriangleState.Walkable:
                SetWalkable();
                break;

            // Values outside the two named states are treated as walkable here.
            default:
                SetWalkable();
                break;
        }
    }

    public Color GetStateColour()
    {
        switch (_currentState)
        {
            case TriangleState.Unwalkable:
                return _unwalkableColour;

            case TriangleState.Walkable:
                return _walkableColour;

            // Values outside the two named states return the unwalkable colour.
            default:
                return _unwalkableColour;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        HandleClick(eventData.button);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Entering with a button held paints instead of hovering, so dragging across cells paints
        // each one.
        if (Input.GetMouseButton(0))
        {
            MMPainter.Instance.PerformAction(_row, _col, 0, true);
        }
        else if (Input.GetMouseButton(1))
        {
            MMPainter.Instance.PerformAction(_row, _col, 1, true);
        }
        else
        {
            SetHoverStart();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // This restores _previousColour, which any SetColour since entry has already updated.
        SetHoverStop();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            MMPainter.Instance.PerformAction(_row, _col, 0, true);
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            MMPainter.Instance.PerformAction(_row, _col, 1, true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // EndAction is called for any button released over this triangle.
        MMPainter.Instance.EndAction();
    }

    public void CopyFrom(MMTriangle sourceTriangle)
    {
        // Colour and state are copied but not row, column or neighbours. The state is assigned
        // directly, so the colour stays the source's colour.
        SetColour(sourceTriangle.CurrentColour);
        _currentState = sourceTriangle.CurrentState;
    }
}
