/*
 * Builds and runs a line-shaped hazard between the child points LeftPoint and RightPoint.
 * BeginPlay adds a trigger collider along the line that carries the damage value, spawns evenly
 * spaced mist particle systems and fence sprites between the points, then applies the starting
 * activated state. ActivateTrap and DeactivateTrap switch the collider, send animator triggers to
 * the fences and start or stop the mist, while the colour methods recolour fences and mist.
 * SaveState records transform and activation; RestoreState brings them back and calls Activate or
 * Deactivate only when the state differs.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrapScript : LevelSerializable, IRestartable {
	/// <summary>
	/// Number of offset copies drawn on each side to thicken the editor gizmo line.
	/// </summary>
	[SerializeField]	int gizmosLineThickness = 10;
	public Sprite[]             FenceSprites;
	public FenceType            SpriteToUse;
	public const bool SPRITE_MODE = false;
	public bool                 bIsActivated = true;
	/// <summary>
	/// Copied onto the collider's TrapColliderScript when the collider is built.
	/// </summary>
	public int                  damage = 10000;
	public int                  NumSpritesToSpawn = 2;
	public GameObject           fencePrefab;
	public GameObject           _mistPrefab;
	public GameObject           _shadowPrefab;
	public GameObject           _mistSpritePrefab;
	/// <summary>
	/// Tints the fence sprites and the editor gizmo line.
	/// </summary>
	public ColourTools.Colors   TrapColor;

	BoxCollider2D col2D;
	Transform pointA;
	Transform pointB;
	GameObject colObj;
	/// <summary>
	/// One slot per fence, indexed like the spawn loop; null slots are skipped when triggers are
	/// sent.
	/// </summary>
	Animator[] fenceAnimators;
	State _savedState;

	List<ParticleSystem> _mistList;
	List<SpriteRenderer> _fenceList;
	List<SpriteRenderer> _mistSpriteList;
	/// <summary>
	/// Upper bound on mist and fence pieces per trap, whatever its length.
	/// </summary>
	const int MaxMistCount = 6;

	/// <summary>
	/// Animator state names played on mist sprites for each sprite type; types not listed have no
	/// entry.
	/// </summary>
	Dictionary<TrapButtonScript.SpriteType, string> _spriteTypeAnimationState = new Dictionary<TrapButtonScript.SpriteType, string>(){
		{ TrapButtonScript.SpriteType.GREEN, "fx_mist_green"},
		{ TrapButtonScript.SpriteType.YELLOW, "fx_mist_purple"},
		{ TrapButtonScript.SpriteType.ORANGE, "fx_mist_brown"}
	};

	/// <summary>
	/// Restart snapshot; its base part holds the transform data that RestoreState reads back.
	/// </summary>
	private class State : BaseRestartState {
		public bool   bIsActivated;
		public State(GameObject gameObject) : base(gameObject) { }
	}

	//Animator Triggers
	enum FenceAniTrigger {
		/// <summary>
		/// FENCEUP and FENCEDOWN set the resting state at start; GOINGUP and GOINGDOWN play the
		/// change when the trap is switched later.
		/// </summary>
		FENCEUP,
		FENCEDOWN,
		GOINGUP,
		GOINGDOWN,
	}

	public enum FenceType {
		HONRIZONTAL,
		VERTICAL,
		DIAGONALLR,
		DIAGONALRL,

	};

	/// <summary>
	/// Needs children named LeftPoint, RightPoint and Collider.
	/// </summary>
	void Awake () {
		// A missing Collider child makes .gameObject throw; missing points only leave the fields
		// null.
		pointA = transform.FindChild("LeftPoint");
		pointB = transform.FindChild("RightPoint");
		colObj = transform.FindChild("Collider").gameObject;
	}

	void Start () {
	}
	/// <summary>
	/// Caches Camera.main before InitTrap spawns the mist, and uses the inspector's bIsActivated as
	/// the starting state. The root sprite is cleared afterwards, so only the spawned pieces show.
	/// </summary>
	public override void BeginPlay()
	{
		base.BeginPlay();
		_mainCamera = Camera.main;

		InitTrap (bIsActivated);
		GetComponent<SpriteRenderer> ().sprite = null;
	}

	/// <summary>
	/// Draws the line plus copies shifted by i/50 units on both sides in x and in y; with thickness
	/// 10 the shifts reach 0.18 units. When the points are not yet cached, as in the editor before
	/// Awake, it looks them up instead and draws on the next call.
	/// </summary>
	void OnDrawGizmos(){
		if (pointA && pointB) {
			Gizmos.color = ColourTools.GetColor(TrapColor);
			Gizmos.DrawLine(pointA.position, pointB.position);
			for (int i = 0; i < gizmosLineThickness; i++) {
				Gizmos.DrawLine(pointA.position + new Vector3(i / 50f, 0, 0), pointB.position + new Vector3(i / 50f, 0, 0));
				Gizmos.DrawLine(pointA.position + new Vector3(-i / 50f, 0, 0), pointB.position + new Vector3(-i / 50f, 0, 0));
			}
			for (int i = 0; i < gizmosLineThickness; i++) {
				Gizmos.DrawLine(pointA.position + new Vector3(0, i / 50f, 0), pointB.position + new Vector3(0, i / 50f, 0));
				Gizmos.DrawLine(pointA.position + new Vector3(0, -i / 50f, 0), pointB.position + new Vector3(0, -i / 50f, 0));
			}
		} else {
			pointA = transform.FindChild ("LeftPoint");
			pointB = transform.FindChild ("RightPoint");
		}
	}

	/// <summary>
	/// Adds a trigger box centred between the points, as long as the segment and 0.2 thick.
	/// Vector2.Angle is unsigned, so the sign comes from comparing the heights. Example: LeftPoint
	/// (-1,1) and RightPoint (1,-1) give center (0,0), dist ≈1.41, u=(-1,0), v=(-1,1) and angle 45;
	/// LeftPoint is higher, so the box turns by -45° and is about 2.83 wide.
	/// </summary>
	void InitCollider() {
		col2D = colObj.AddComponent<BoxCollider2D>();
		col2D.isTrigger = true;
		TrapColliderScript tcs = colObj.AddComponent<TrapColliderScript>();
		tcs.damage = damage;
		tcs.linkedTrap = this;
		// Component.tag sets the tag of the Collider object itself.
		col2D.tag = Tags.ENEMY;

		Vector2 center = (pointA.position + pointB.position) / 2;
		colObj.transform.position = center;
		float dist = (new Vector2 (pointA.position.x, pointA.position.y) - center).magnitude;
		Vector2 u = new Vector2 (pointA.position.x, center.y) - center;
		Vector2 v = new Vector2 (pointA.position.x, pointA.position.y) - center;
		float angle = Vector2.Angle (u, v); 

		colObj.transform.Rotate (new Vector3 (0, 0, 1), (pointA.position.y > pointB.position.y) ? -angle : angle);
		col2D.size = new Vector2(dist* 2.0f, 0.2f);
	}

	/// <summary>
	/// Places a tiled, tinted fence piece at pos under the trap. Its renderer goes into _fenceList
	/// and its Animator into fenceAnimators[fenceIndex], so both must already exist with room for
	/// that index, as InitMist sets up.
	/// </summary>
	void SpawnFence(int fenceIndex, Vector2 pos, bool stretch = false) {
		GameObject fencePiece = Instantiate(fencePrefab);

		fencePiece.transform.SetParent(transform, false);

		fencePiece.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
		SpriteRenderer sr = fencePiece.GetComponent<SpriteRenderer>();
		sr.drawMode = SpriteDrawMode.Tiled;
		sr.color = ColourTools.GetColor(TrapColor);
		sr.sortingLayerName = SortingLayers.FOREGROUND;

		// Only DIAGONALRL mirrors the piece by 180° about Y, and only when not stretching.
		var rotation = (SpriteToUse == FenceType.DIAGONALRL) ? Quaternion.Euler(new Vector3(0, 180, 0)) :Quaternion.identity;
		fencePiece.transform.position = pos;
		// Stretched pieces turn toward LeftPoint the same way as the collider. Their tiled width
		// is dist·(4.5 + 0.5·sin angle), since cos(90°−angle) equals sin angle: 4.5·dist when
		// flat, 5·dist at 90°.
		if (stretch) {
			Vector2 u = new Vector2 (pointA.position.x, pos.y) - pos;
			Vector2 v = new Vector2 (pointA.position.x, pointA.position.y) - pos;
			float angle = Vector2.Angle (u, v);
			fencePiece.transform.Rotate (new Vector3 (0, 0, 1), (pointA.position.y > pointB.position.y) ? -angle : angle);

			float dist = (new Vector2 (pointA.position.x, pointA.position.y) - pos).magnitude;
			fencePiece.transform.localScale = new Vector3 (1, 1, 1);
			sr.size = new Vector2 (dist * (4.5f + 0.5f*Mathf.Cos (Mathf.PI / 180.0f * (90 - angle))), 1);
		} else {
			
			fencePiece.transform.rotation = rotation;
		}


		_fenceList.Add (sr);
		fenceAnimators[fenceIndex] = fencePiece.GetComponent<Animator>();
	}

	/// <summary>
	/// Position is set before parenting, and SetParent keeps world position by default. Sorting
	/// order is the negated screen y of the mist's height, so lower mist draws over higher: screen
	/// y 100 gives -100, which draws above -300 at screen y 300.
	/// </summary>
	void SpawnMist(float spawnProportion, Vector2 pos){
		GameObject mist = Instantiate (_mistPrefab);
		ParticleSystem ps = mist.GetComponent<ParticleSystem>();

		mist.transform.position = pos;
		mist.transform.SetParent (transform);

		var ndPos = MainCamera.WorldToScreenPoint (new Vector3 (0, mist.transform.position.y, 0));
		var yPoint = (int)ndPos.y * -1;
		ps.GetComponent<ParticleSystemRenderer> ().sortingOrder = yPoint;

		_mistList.Add (ps);
	}

	void SpawnMistSprite(float spawnProportion, Vector2 pos){
		GameObject mist = Instantiate (_mistSpritePrefab);

		var sr = mist.GetComponent<SpriteRenderer> ();
		pos.y = pos.y - 0.1f;
		mist.transform.position = pos;
		mist.transform.SetParent (transform);

		var ndPos = MainCamera.WorldToScreenPoint (new Vector3 (0, mist.transform.position.y, 0));
		var yPoint = (int)ndPos.y * -1;
		sr.sortingOrder = yPoint;
		_mistSpriteList.Add (sr);
	}

	void InitMistSprite()
	{
		_mistSpriteList = new List<SpriteRenderer> ();
		_fenceList = new List<SpriteRenderer> ();
		float length = (pointB.position - pointA.position).magnitude;
		NumSpritesToSpawn = Mathf.Min (Mathf.RoundToInt (length / 0.7f), MaxMistCount);
		float dist = length / (NumSpritesToSpawn-1);

		Vector2 pointACopy = pointA.position;
		Vector2 dir = (pointB.position - pointA.position).normalized;
		for (int i = 0; i < NumSpritesToSpawn; ++i) {
			Vector2 adjustedPos = pointACopy;
			if (i == 0) {
				adjustedPos += 0.37f * dir;
			} else if (i == NumSpritesToSpawn - 1) {
				adjustedPos -= 0.37f * dir;
			}
			SpawnMistSprite(1.0f / NumSpritesToSpawn, adjustedPos);
			SpawnFence(i, adjustedPos);
			pointACopy += dist * dir;
		}
	}

	/// <summary>
	/// Spaces pieces evenly from LeftPoint to RightPoint; the count is length/0.4 rounded and
	/// capped at 6. Example: length 2 gives 5 pieces 0.5 apart; length 4 gives 10, capped to 6
	/// pieces 0.8 apart. Mist sits on the exact points, while the first and last fences move 0.37
	/// units inward.
	/// </summary>
	void InitMist() {
		_mistList = new List<ParticleSystem> ();
		_fenceList = new List<SpriteRenderer> ();
		float length = (pointB.position - pointA.position).magnitude;
		NumSpritesToSpawn = Mathf.Min (Mathf.RoundToInt (length / 0.4f), MaxMistCount);
		fenceAnimators = new Animator[NumSpritesToSpawn];
		// With fewer than two pieces this divisor is zero or negative, but only the loop count
		// decides what spawns: a length under 0.2 spawns nothing, and a single piece sits at
		// LeftPoint.
		float dist = length / (NumSpritesToSpawn-1);

		Vector2 pointACopy = pointA.position;
		Vector2 dir = (pointB.position - pointA.position).normalized;
		for (int i = 0; i < NumSpritesToSpawn; ++i) {
			SpawnMist(1.0f / NumSpritesToSpawn, pointACopy);
			Vector2 adjustedPos = pointACopy;
			if (i == 0) {
				adjustedPos += 0.37f * dir;
			} else if (i == NumSpritesToSpawn - 1) {
				adjustedPos -= 0.37f * dir;
			}
			SpawnFence(i, adjustedPos);
			pointACopy += dist * dir;
		}
	}

	/// <summary>
	/// Plays the state for spriteType on every mist sprite's Animator from a random normalized
	/// start in [0,1], so the sprites animate out of step. A type missing from the dictionary
	/// throws KeyNotFoundException.
	/// </summary>
	public void UpdateMistSpriteColour(TrapButtonScript.SpriteType spriteType)
	{
		var colourName = "Brown";
		switch (spriteType) {
		case TrapButtonScript.SpriteType.GREEN:
			colourName = "Green";
			break;
		case TrapButtonScript.SpriteType.ORANGE:
			colourName = "Brown";
			break;
		case TrapButtonScript.SpriteType.YELLOW:
			colourName = "Purple";
			break;
		default:
			colourName = "Brown";
			break;
		}
		for (int i = 0; i < _mistSpriteList.Count; ++i) {
			float rand = Random.Range (0, 1.0f);
			_mistSpriteList [i].GetComponent<Animator> ().Play(_spriteTypeAnimationState[spriteType], 0, rand);
		}
	}

	/// <summary>
	/// Rewrites colour keys 3 and 2 of each mist's colour-over-lifetime gradient, so the gradient
	/// needs at least four keys and colour must have a value. Without topColour, key 2 is colour
	/// brightened by 1.3, clamped per channel, with alpha 1: (0.5, 0.8, 0.2) becomes (0.65, 1,
	/// 0.26).
	/// </summary>
	public void UpdateMistColour(Color? colour, Color? topColour)
	{
		foreach (var mist in _mistList) {
			var col = mist.colorOverLifetime;

			var grad = col.color.gradient;
			var colorkeys = grad.colorKeys;
			colorkeys [3].color = colour.Value;
			if (!topColour.HasValue) {
				var c = colour.Value * 1.3f;
				c.r = Mathf.Min (1.0f, c.r);
				c.g = Mathf.Min (1.0f, c.g);
				c.b = Mathf.Min (1.0f, c.b);
				colorkeys [2].color = new Color (c.r, c.g, c.b);
			} else {
				colorkeys [2].color = topColour.Value;
			}
			// The edited key array is written back and the gradient reassigned to the module so
			// the change takes effect.
			grad.colorKeys = colorkeys;
			col.color = grad;
			// Stopped, then replayed only while activated, so an inactive trap stays without mist.
			mist.Stop ();
			if (bIsActivated) {
				mist.Play ();
			}
		}
	}

	/// <summary>
	/// Returns without effect when the trap object is destroyed or its fences are not built yet.
	/// </summary>
	public void UpdateFenceColour(Color colour)
	{
		if (!this || _fenceList == null) {
			return;
		}
		foreach (var fence in _fenceList) {
			fence.color = colour;
		}
	}

	FenceType DetermineFenceType(Vector2 dir)
	{
		float angle = Vector2.Angle (new Vector2 (0.0f, 1.0f), dir);
		const float step = 22.5f;
		if ( step < angle && angle < 3.0f * step) {
			return FenceType.DIAGONALRL;
		} else if ( 3.0f * step < angle && angle < 5.0f * step) {
			return FenceType.DIAGONALLR;
		} else if (5.0f*step < angle && angle < 7.0f*step){
			return FenceType.DIAGONALLR;
		}
		return FenceType.HONRIZONTAL;
	}

	/// <summary>
	/// Order matters: the collider and fences must exist before they are enabled and triggered.
	/// Resting triggers are used here rather than the transition ones.
	/// </summary>
	void InitTrap(bool initialActivated) {
		InitCollider ();
		InitMist ();
		if (initialActivated) {
			bIsActivated = true;
			col2D.enabled = true;
			SetTriggerForFences(FenceAniTrigger.FENCEUP);
		} else {
			bIsActivated = false;
			col2D.enabled = false;
			SetTriggerForFences(FenceAniTrigger.FENCEDOWN);
		}
		UpdateMist ();
	}

	/// <summary>
	/// Plays every mist system when activated and stops it otherwise.
	/// </summary>
	void UpdateMist() {
		foreach (var ps in _mistList) {
			if (!bIsActivated) {
				ps.Stop ();
			} else {
				ps.Play ();
			}
		}
	}

	void UpdateMistSprite () {
		foreach (var mistSprite in _mistSpriteList) {
			if (!bIsActivated) {
				mistSprite.DOKill ();
				mistSprite.DOFade (0.0f, 0.5f);
			} else {
				mistSprite.DOKill ();
				mistSprite.DOFade (1.0f, 0.5f);
			}
		}
	}

	/// <summary>
	/// Turns on the trigger, plays the rising fence transition and starts the mist. col2D must
	/// exist, so this needs BeginPlay to have run first.
	/// </summary>
	public void ActivateTrap() {
		bIsActivated = true;
		col2D.enabled = true;
		SetTriggerForFences(FenceAniTrigger.GOINGUP);
		UpdateMist ();
	}
	public void DeactivateTrap() {
		bIsActivated = false;
		col2D.enabled = false;
		SetTriggerForFences(FenceAniTrigger.GOINGDOWN);
		UpdateMist ();
	}

	/// <summary>
	/// Sends one animator trigger to each fence, skipping missing or destroyed animators.
	/// </summary>
	void SetTriggerForFences(FenceAniTrigger trigger) {
		foreach (var animator in fenceAnimators) {
			if (!animator) {
				continue;
			}
			switch (trigger) {
				case FenceAniTrigger.FENCEDOWN:
					animator.SetTrigger ("fenceDown");
					break;
				case FenceAniTrigger.FENCEUP:
					animator.SetTrigger ("fenceUp");
					break;
				case FenceAniTrigger.GOINGDOWN:
					animator.SetTrigger ("goingDown");
					break;
				case FenceAniTrigger.GOINGUP:
					animator.SetTrigger ("goingUp");
					break;
			}
		}
	}

	#region IRestartable implementation

	/// <summary>
	/// Stores the transform, through the State base, and the activation flag for RestoreState.
	/// </summary>
	public virtual void SaveState ()
	{
		_savedState = new State (gameObject);
		_savedState.bIsActivated = bIsActivated;
	}

	/// <summary>
	/// Does nothing before a SaveState. Restores the local transform, and fence transitions run
	/// only if activation differs from the saved value.
	/// </summary>
	public virtual void RestoreState ()
	{
		if (_savedState == null) {
			return;
		}

		TransformTools.SetLocalTransformData (transform, _savedState._transformData);

		if (bIsActivated != _savedState.bIsActivated) {
			if (_savedState.bIsActivated) {
				ActivateTrap ();
			} else {
				DeactivateTrap ();
			}
		}
	}

	#endregion
}
