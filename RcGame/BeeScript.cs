using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bee whose path the player draws point by point from the bee, within what blanc still pays
/// for. The path shows in the LineRenderer, and on Play the bee follows it with the AbstractMover
/// on its object.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class BeeScript : MonoBehaviour, IRestartable
{
    public delegate void DrawBeginDelegate(BeeScript bee, bool isFirst);
    public delegate void DrawUpdateDelegate(BeeScript bee, Vector3 previousTouchPosition, Vector3 currentTouchPosition, bool pointAdded);
    public delegate void DrawDelegate(BeeScript bee);

    public event DrawBeginDelegate OnDrawBegin;
    public event DrawUpdateDelegate OnDrawUpdate;
    public event DrawDelegate OnDrawEnd;
    public event DrawDelegate OnDrawResetPath;
    public event Action<bool> OnSwitchCharacter;

    [SerializeField]
    private SpriteRenderer _selectedGlow;

    [SerializeField]
    private ParticleSystem _trailParticles;

    /// <summary>
    /// Points closer than this to the last one are not added.
    /// </summary>
    private const float MinPointDistance = 0.001f;

    public bool isValidPath;

    private LineRenderer _line;
    private AbstractMover _mover;
    private bool _hasDrawn;
    private int _nextPointIndex;
    private Action _onArrived;

    public bool IsDrawing
    {
        get; private set;
    }

    /// <summary>
    /// The path, starting at the bee.
    /// </summary>
    public List<Vector3> DisplayTouchPositions
    {
        get;
    } = new List<Vector3>();

    public float PathLength
    {
        get
        {
            float length = 0f;
            for (int i = 1; i < DisplayTouchPositions.Count; i++)
            {
                length += Vector3.Distance(DisplayTouchPositions[i - 1], DisplayTouchPositions[i]);
            }
            return length;
        }
    }

    private void Awake()
    {
        _line = GetComponent<LineRenderer>();
    }

    /// <summary>
    /// Starts a new path from the bee when drawing is allowed. isFirst is true for the first drawing
    /// since the level began or restarted.
    /// </summary>
    public void OnSelected(bool showGlow)
    {
        if (!GameControl.Instance.GetCanDraw())
        {
            return;
        }

        ClearPath();
        SetBeeSelectedGlow(showGlow);
        IsDrawing = true;
        DisplayTouchPositions.Add(transform.position);
        UpdateLine();

        // The keyboard cursor draws for the bee selected last.
        KeyBeeController controller = FindObjectOfType<KeyBeeController>();
        if (controller)
        {
            controller.SetToBee(this);
        }

        bool isFirst = !_hasDrawn;
        _hasDrawn = true;
        if (OnDrawBegin != null)
        {
            OnDrawBegin(this, isFirst);
        }
    }

    /// <summary>
    /// Adds point to the path being drawn, moved toward the last point as far as needed for every
    /// bee's path to stay within blanc. False when nothing can be added.
    /// </summary>
    public bool AddManualPoint(Vector3 point, out Vector3 finalPosition)
    {
        finalPosition = point;
        if (!IsDrawing)
        {
            return false;
        }

        GameControl control = GameControl.Instance;
        Vector3 previous = DisplayTouchPositions[DisplayTouchPositions.Count - 1];
        float affordable = (control.blanc - control.TotalPathCost()) / control.CostPerUnit;
        float step = Mathf.Min(Vector3.Distance(previous, point), affordable);
        if (step < MinPointDistance)
        {
            return false;
        }

        finalPosition = Vector3.MoveTowards(previous, point, step);
        DisplayTouchPositions.Add(finalPosition);
        UpdateLine();
        if (OnDrawUpdate != null)
        {
            OnDrawUpdate(this, previous, finalPosition, true);
        }
        return true;
    }

    /// <summary>
    /// Ends the drawing at the screen position, which is added as the last point when it can be.
    /// </summary>
    public void TouchEnd(Vector2 screenPosition)
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(screenPosition);
        point.z = transform.position.z;
        Vector3 finalPosition;
        AddManualPoint(point, out finalPosition);
        IsDrawing = false;
        if (OnDrawEnd != null)
        {
            OnDrawEnd(this);
        }
    }

    public void ProcessCurve()
    {
        isValidPath = DisplayTouchPositions.Count >= 2;
    }

    /// <summary>
    /// Removes the glow when asked, and drops the path when asked and it is not a finished one.
    /// </summary>
    public void OnDeSelected(bool removeGlow, bool dropUnfinishedPath)
    {
        if (removeGlow)
        {
            SetBeeSelectedGlow(false);
        }

        if (dropUnfinishedPath && !isValidPath)
        {
            ResetPath();
        }
    }

    /// <summary>
    /// Clears the path and raises OnDrawResetPath.
    /// </summary>
    public void ResetPath()
    {
        ClearPath();
        if (OnDrawResetPath != null)
        {
            OnDrawResetPath(this);
        }
    }

    public void ClearPath()
    {
        DisplayTouchPositions.Clear();
        isValidPath = false;
        IsDrawing = false;
        _onArrived = null;
        UpdateLine();
    }

    public void SetBeeSelectedGlow(bool glow)
    {
        if (_selectedGlow)
        {
            _selectedGlow.enabled = glow;
        }
    }

    public void RunOnSwitchCharacter(bool switched)
    {
        if (OnSwitchCharacter != null)
        {
            OnSwitchCharacter(switched);
        }
    }

    public void SetTrailParticlesVisibility(bool visible)
    {
        if (!_trailParticles)
        {
            return;
        }

        if (visible)
        {
            _trailParticles.Play();
        }
        else
        {
            _trailParticles.Stop();
        }
    }

    /// <summary>
    /// Moves the bee through its path's points in order; onArrived runs after the last.
    /// </summary>
    public void FollowPath(Action onArrived)
    {
        if (_mover == null)
        {
            _mover = GetComponent<AbstractMover>();
            _mover.OnMoveComplete += MoveToNextPoint;
        }

        _onArrived = onArrived;
        _nextPointIndex = 0;
        MoveToNextPoint();
    }

    private void MoveToNextPoint()
    {
        // Without a pending arrival the bee is not following its path (stopped or cleared).
        if (_onArrived == null)
        {
            return;
        }

        if (_nextPointIndex < DisplayTouchPositions.Count)
        {
            _mover.MoveTowards(DisplayTouchPositions[_nextPointIndex]);
            _nextPointIndex++;
            return;
        }

        Action arrived = _onArrived;
        _onArrived = null;
        arrived();
    }

    private void UpdateLine()
    {
        _line.positionCount = DisplayTouchPositions.Count;
        _line.SetPositions(DisplayTouchPositions.ToArray());
    }

    /// <summary>
    /// Nothing to save: the path is cleared by GameControl.
    /// </summary>
    public void SaveState()
    {
    }

    /// <summary>
    /// The next drawing after a restart is a first one again.
    /// </summary>
    public void RestoreState()
    {
        _hasDrawn = false;
    }
}
