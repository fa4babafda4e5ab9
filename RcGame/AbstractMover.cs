using System;
using UnityEngine;

/// <summary>
/// Base of the components that move an object toward destinations; raises OnMoveUpdate on each
/// step and OnMoveComplete on arrival.
/// </summary>
public abstract class AbstractMover : LevelSerializable
{
    [SerializeField]
    protected float _speed = 5f;

    protected float _originalSpeed;
    protected bool _isMoving;
    protected Rigidbody2D _rigidbody2D;

    public event Action OnMoveUpdate;
    public event Action OnMoveComplete;

    /// <summary>
    /// Where the object stood when the level began.
    /// </summary>
    public Vector3 OriginalPosition
    {
        get; protected set;
    }

    private void Awake()
    {
        OriginalPosition = transform.position;
    }

    public override void BeginPlay()
    {
        base.BeginPlay();
        OriginalPosition = transform.position;
        _originalSpeed = _speed;
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    protected void RunOnMoveUpdate()
    {
        if (OnMoveUpdate != null)
        {
            OnMoveUpdate();
        }
    }

    protected void RunOnMoveComplete()
    {
        if (OnMoveComplete != null)
        {
            OnMoveComplete();
        }
    }

    public abstract void ForceMove();

    public abstract void MoveTowards(Vector3 destination);

    public abstract void MoveTowards(Vector3 destination, bool forceMove);

    public abstract void MoveTowardsForTime(Vector3 firstDestination, float duration, Vector3 finalDestination);

    public abstract void StopMoving();

    public abstract void CalculatePath();
}
