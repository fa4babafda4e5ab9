/*
 * Moves an object in a straight line toward a destination at a fixed speed each frame, through its
 * Rigidbody2D when one is set and through its transform otherwise. MoveTowards only stores the
 * target and raises the moving flag. Update then steps toward the target, runs the base class's
 * update and complete callbacks, and clears the flag on arrival. SaveState and RestoreState
 * snapshot and reapply the local transform and the movement fields, so a restart can return the
 * mover to the saved point.
 */
using UnityEngine;

public class DirectMover : AbstractMover, IRestartable
{
	private Vector3 _destination;
	private bool _firstUpdate;
	private bool _skipNextUpdate;
	private bool _isForcing;
	private State _savedState;

	protected override int SerializableOrder
	{
		get
		{
			return -100;
		}
	}

	private void Awake()
	{
	}

	private void Update()
	{
		if (this.enabled == false)
		{
			return;
		}
		MoveUpdate();
	}

	#region restarting methods

	public void SaveState()
	{
		this._savedState = new State(this.gameObject);
		this._savedState._speed = this._speed;
		this._savedState._originalSpeed = this._originalSpeed;
		this._savedState._isMoving = this._isMoving;
		this._savedState._destination = this._destination;
		this._savedState._firstUpdate = this._firstUpdate;
		this._savedState._skipNextUpdate = this._skipNextUpdate;
		this._savedState._isForcing = this._isForcing;
	}

	public void RestoreState()
	{
		// Calling RestoreState before any SaveState leaves the mover unchanged.
		if (this._savedState == null)
		{
			return;
		}

		TransformTools.SetLocalTransformData(this.transform, this._savedState._transformData);
		this._speed = this._savedState._speed;
		this._originalSpeed = this._savedState._originalSpeed;
		this._isMoving = this._savedState._isMoving;
		this._destination = this._savedState._destination;
		this._firstUpdate = this._savedState._firstUpdate;
		this._skipNextUpdate = this._savedState._skipNextUpdate;
		_isForcing = this._savedState._isForcing;
	}

	private class State : BaseRestartState
	{
		public float _speed;
		public float _originalSpeed;
		public bool _isMoving;
		public Vector3 _destination;
		public bool _firstUpdate;
		public bool _skipNextUpdate;
		public bool _isForcing;

		public State(GameObject gameObject) : base(gameObject)
		{

		}
	}


	#endregion

	private void MoveUpdate(bool forcing = false)
	{
		if (this._isMoving)
		{
			if (this._rigidbody2D)
			{
				// Each step is at most deltaTime times speed and never overshoots. For example,
				// speed 5 at 0.02 s per frame moves 0.1 units.
				this._rigidbody2D.position = Vector3.MoveTowards(this.transform.position, this._destination, Time.deltaTime * this._speed);
			}
			else
			{
				this.transform.position = Vector3.MoveTowards(this.transform.position, this._destination, Time.deltaTime * this._speed);
			}
			this.RunOnMoveUpdate();
			// Unity's Vector3 equality is approximate, and MoveTowards lands exactly on the target
			// on its last step, so the move completes on that frame.
			if (this.transform.position == this._destination)
			{
				this._isMoving = false;
				this.RunOnMoveComplete();
			}
		}
	}

	public override void ForceMove()
	{
		this.MoveUpdate(true);
	}

	public override void MoveTowards(Vector3 destination)
	{
		this._isMoving = true;
		this._destination = destination;
	}

	public override void MoveTowards(Vector3 destination, bool forceMove)
	{
		if (forceMove)
		{
			// Forcing starts the move, runs one step now and sets the flag to skip the next update.
			this.MoveTowards(destination);
			this._isForcing = true;
			this.ForceMove();
			this._skipNextUpdate = true;
		}
		else
		{
			this.MoveTowards(destination);
		}
	}

	public override void MoveTowardsForTime(Vector3 firstDestination, float duration, Vector3 finalDestination)
	{
	}

	/// <summary>
	/// Only the flag is cleared. The stored destination stays, and MoveTowards overwrites it when
	/// the next move starts.
	/// </summary>
	public override void StopMoving()
	{
		this._isMoving = false;
	}

	public override void CalculatePath()
	{
	}
}
