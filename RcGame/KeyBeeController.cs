/*
 * Drives bee selection and path drawing from axis and button input alongside the mouse.
 * OnInitialize stores the bee count, finds the path eraser and subscribes to GameControl events.
 * After that, Update runs each frame unless bees are moving: it handles the switch button, moves a
 * free cursor that highlights and selects a nearby bee, and, while the selected bee is drawing,
 * extends its path by the axis input. _selectedBeeId indexes GameControl.Instance.bees and is
 * shared by all these steps, and EndPath either starts play or finishes the current curve.
 */
using System;
using UnityEngine;

public class KeyBeeController : IngameInitializable
{
	/// <summary>
	/// Index into GameControl.Instance.bees. It is changed by SetToBee, by SwitchCharacter and by
	/// the StopSelection reset in HandleMovement.
	/// </summary>
	private int _selectedBeeId;
	private Vector3 _currentDrawingPosition;
	/// <summary>
	/// World units per second at full axis input. For example, axis 1 at 0.02 s per frame adds 0.24
	/// units to the path end.
	/// </summary>
	private const float _drawSpeed = 12f;
	private const float _cursorSpeed = 14f;
	private Camera _mainCamera;
	private bool _initialized = false;

	[SerializeField]
	private SpriteRenderer _cursor;

	[SerializeField]
	private Sprite _cursorRed;

	[SerializeField]
	private Sprite _cursorBlue;

	[SerializeField]
	private Sprite _cursorWhite;

	private PathEraser _eraser;

	public delegate void CursorUpdateDelegate(Vector3 cursorPos);
	public CursorUpdateDelegate OnCursorUpdate;


	private Vector3 _previousMousePos;
	/// <summary>
	/// World-space radius within which the cursor counts as over a bee.
	/// </summary>
	private const float CursorInteractDistance = 2.8f;

	/// <summary>
	/// Set to true right after SwitchCharacter and to false once axis input turns that switch into
	/// a real selection. It goes back to null after StopSelection, ClearTempSelection or a finished
	/// curve.
	/// </summary>
	private bool? _isTempSelected;
	/// <summary>
	/// Stays 1 until OnInitialize reads the real count. The count is read once, and SwitchCharacter
	/// wraps by it.
	/// </summary>
	private int _beeCount = 1;

	private void Start()
	{
		_mainCamera = Camera.main;
	}

	public override void OnInitialize()
	{
		this._beeCount = GameControl.Instance.bees.Count;

		this._initialized = true;
		this._mainCamera = Camera.main;

		this._eraser = FindObjectOfType<PathEraser>();

		GameControl.Instance.OnToggleUi += ToggleUi;

		GameControl.Instance.OnGameOverPostFade += OnGameOverPostFade;

		GameControl.Instance.OnPlayPressed += OnPlayPressed;
		GameControl.Instance.OnMidpointReached += OnMidpointReached;
	}

	#region methods

	public override void OnPostRestart()
	{
	}

	void OnPlayPressed()
	{
		_cursor.enabled = false;
	}

	void OnMidpointReached()
	{
		_cursor.enabled = true;
	}

	void OnGameOverPostFade()
	{
		this._cursor.enabled = true;
		// The cursor is enabled but fully transparent, so it only reappears when axis input sets
		// its alpha back to 1.
		ColourTools.SetAlpha(this._cursor, 0);
	}

	private void Update()
	{
		// Input is ignored before OnInitialize, while bees are moving, and when no GameControl
		// instance exists.
		if (this._initialized == false || (GameControl.Instance && GameControl.Instance.IsMoving()) || GameControl.Instance == false)
		{
			return;
		}

		HandleInput();
	}

	private void HandleInput()
	{
		HandleSwitchCharacter();

		HandleNonDrawingCursor();

		HandleMovement();
	}

	public void SetToBee(BeeScript bee)
	{
		if (GameControl.Instance)
		{
			// A linear search by reference. If the bee is not in the list, the selection stays
			// unchanged.
			int i = 0;
			foreach (BeeScript otherBee in GameControl.Instance.bees)
			{
				if (bee == otherBee)
				{
					this._selectedBeeId = i;
					break;
				}
				i++;
			}
		}
	}

	public void ToggleUi(bool? hide)
	{
		// A null value toggles the current visibility, and any other value sets it directly, with
		// true hiding the cursor.
		if (hide == null)
		{
			this._cursor.enabled = !this._cursor.enabled;
		}
		else
		{
			this._cursor.enabled = !hide.Value;
		}
	}

	private void HandleSwitchCharacter()
	{
		if (Input.GetButtonDown("SwitchCharacter"))
		{
			this.SwitchCharacter();
		}
	}

	private void HandleNonDrawingCursor()
	{
		if (GameControl.Instance && (GameControl.Instance.bees == null || GameControl.Instance.bees.Count <= 0) || GameControl.Instance == false)
		{
			return;
		}

		// In the editor on a non-widescreen view, and on Android and iOS, the cursor sprite is
		// kept invisible.
		if (UnityEngine.Application.isEditor && !GeneralTools.IsWidescreen() || UnityEngine.Application.platform == RuntimePlatform.Android || UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			ColourTools.SetAlpha(this._cursor, 0);
			return;
		}

		if (GameControl.Instance.IsDrawing())
		{
			ColourTools.SetAlpha(this._cursor, 0);

			// A squared distance above 5 means the mouse moved more than about 2.24 pixels since
			// the last frame, which hands control back to the system pointer.
			if ((Input.mousePosition - this._previousMousePos).sqrMagnitude > 5)
			{
				Cursor.visible = true;
				this._previousMousePos = Input.mousePosition;
			}
		}
		else
		{
			_cursor.sprite = _cursorWhite;

			// The world positions of the screen's bottom-left and top-right corners clamp the
			// cursor to the visible area.
			Vector3 min = this._mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
			Vector3 max = this._mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

			Vector3 pos = this._cursor.transform.position;
			float moveX = Input.GetAxis("Horizontal");
			float moveY = Input.GetAxis("Vertical");

			pos += new Vector3(moveX * _cursorSpeed * Time.deltaTime, 0, 0);
			pos += new Vector3(0, moveY * _cursorSpeed * Time.deltaTime, 0);
			if (pos.x < min.x)
			{
				pos.x = min.x;
			}

			if (pos.x > max.x)
			{
				pos.x = max.x;
			}

			if (pos.y < min.y)
			{
				pos.y = min.y;
			}

			if (pos.y > max.y)
			{
				pos.y = max.y;
			}


			this._cursor.transform.position = pos;

			// Mouse movement snaps the cursor to the pointer and hides the sprite, while axis
			// input below shows the sprite and hides the pointer. When both happen in one frame,
			// the axis check runs last and wins.
			if ((Input.mousePosition - this._previousMousePos).sqrMagnitude > 5)
			{
				TransformTools.XY(this._cursor.transform, this._mainCamera.ScreenToWorldPoint(Input.mousePosition));
				ColourTools.SetAlpha(this._cursor, 0);
				Cursor.visible = true;
			}

			if (Mathf.Abs(moveX) > 0 || Mathf.Abs(moveY) > 0)
			{
				ColourTools.SetAlpha(this._cursor, 1);
				Cursor.visible = false;
			}

			this._previousMousePos = Input.mousePosition;

			// The cursor's screen position goes to listeners and, as a simulated press and
			// release, to the eraser.
			Vector2 cursorClickPos = this._mainCamera.WorldToScreenPoint(pos);
			RunCursorUpdate(cursorClickPos);
			if (this._eraser)
			{
				if (Input.GetButtonDown("StopSelection"))
				{
					this._eraser.SetManualMouseDown(cursorClickPos);
				}

				if (Input.GetButtonUp("StopSelection"))
				{
					this._eraser.SetManualMouseUp(cursorClickPos);
				}
			}

			// Red is checked after blue, so when both bees are in range the red sprite shows, and
			// Enter selects each bee in range.
			if (GameControl.Instance.GetBee(Tags.BLUE))
			{
				BeeScript blueBee = GameControl.Instance.GetBeeScript(Tags.BLUE);

				Vector2 beePos = blueBee.transform.position;
				if (Vector2.Distance(beePos, pos) < CursorInteractDistance)
				{
					_cursor.sprite = _cursorBlue;
					if (Input.GetButtonDown("Enter") && GameControl.Instance.GetCanDraw())
					{
						blueBee.OnSelected(true);
					}
				}
			}

			if (GameControl.Instance.GetBee(Tags.RED))
			{
				BeeScript redBee = GameControl.Instance.GetBeeScript(Tags.RED);

				Vector2 beePos = redBee.transform.position;
				if (Vector2.Distance(beePos, pos) < CursorInteractDistance)
				{
					_cursor.sprite = _cursorRed;
					if (Input.GetButtonDown("Enter") && GameControl.Instance.GetCanDraw())
					{
						redBee.OnSelected(true);
					}
				}
			}
		}
	}

	private void RunCursorUpdate(Vector3 cursorPos)
	{
		if (this.OnCursorUpdate != null)
		{
			this.OnCursorUpdate(cursorPos);
		}
	}

	public void ClearTempSelection()
	{
		this._isTempSelected = null;
	}
	private void HandleMovement()
	{
		if (GameControl.Instance && (GameControl.Instance.bees == null || GameControl.Instance.bees.Count <= 0) || GameControl.Instance == false)
		{
			return;
		}
		// This release reaches the eraser even when the cursor branch returns early, for example
		// while drawing or on mobile.
		if ((this._eraser) && Input.GetButtonUp("StopSelection"))
		{
			this._eraser.SetManualMouseUp(Vector2.zero);
		}

		BeeScript activeBee = GameControl.Instance.bees[_selectedBeeId];
		if (Input.GetButtonDown("StopSelection"))
		{
			// Every bee loses its glow, any bee without a valid path is deselected, and the
			// selection falls back to the first bee.
			for (int i = 0; i < GameControl.Instance.bees.Count; i++)
			{
				GameControl.Instance.bees[i].SetBeeSelectedGlow(false);
				if (GameControl.Instance.bees[i].isValidPath == false)
				{
					GameControl.Instance.bees[i].OnDeSelected(true, true);
				}

				this._selectedBeeId = 0;

				this._isTempSelected = null;
			}
			return;
		}

		// After a switch, the first axis input past the 0.005 dead zone turns the temporary
		// selection into a real one through OnSelected.
		if (!activeBee.IsDrawing && _isTempSelected == true)
		{
			if (Mathf.Abs(Input.GetAxis("Horizontal")) >= 0.005f || Mathf.Abs(Input.GetAxis("Vertical")) >= 0.005f)
			{
				this._isTempSelected = false;
				GameControl.Instance.bees[_selectedBeeId].OnSelected(true);
			}
		}

		bool reDraw = false;
		if (activeBee.IsDrawing)
		{
			if (Mathf.Abs(Input.GetAxis("Horizontal")) >= 0.005f || Mathf.Abs(Input.GetAxis("Vertical")) >= 0.005f)
			{
				// The path grows from its last displayed point, and with no points yet drawing
				// starts at the bee's own position.
				if (activeBee.DisplayTouchPositions.Count > 0)
				{
					_currentDrawingPosition = activeBee.DisplayTouchPositions[activeBee.DisplayTouchPositions.Count - 1];
					_currentDrawingPosition += new Vector3(Input.GetAxis("Horizontal") * _drawSpeed * Time.deltaTime, 0, 0);
					_currentDrawingPosition += new Vector3(0, Input.GetAxis("Vertical") * _drawSpeed * Time.deltaTime, 0);
				}
				else
				{
					_currentDrawingPosition = activeBee.transform.position;
				}
				TransformTools.XY(_cursor.transform, _currentDrawingPosition.x, _currentDrawingPosition.y);
				Cursor.visible = false;
				reDraw = true;
			}
		}

		if (reDraw)
		{
			Vector3 finalPosition;
			// When AddManualPoint returns true, its adjusted point replaces the drawing position,
			// so the next step starts from there.
			if (activeBee.AddManualPoint(this._currentDrawingPosition, out finalPosition))
			{
				this._currentDrawingPosition = finalPosition;
			}
		}

		if (Input.GetButtonDown("EndPath"))
		{
			// Play starts only when all paths are ready, nothing is moving, no UI screen is open,
			// no intro is running and drawing is allowed. Otherwise a drawing bee's curve ends at
			// the cursor's screen position.
			if (GameControl.Instance.BeesPathReady() && !GameControl.Instance.IsMoving() && !UIDisplayScript.Instance.CheckScreensActive(null) && !(IntroManager.Instance && IntroManager.Instance.IntroOngoing) && GameControl.Instance.GetCanDraw())
			{
				GameControl.Instance.Play();
			}
			else if (activeBee.IsDrawing)
			{
				activeBee.TouchEnd(this._mainCamera.WorldToScreenPoint(this._currentDrawingPosition));
				activeBee.ProcessCurve();
				this._isTempSelected = null;
			}
		}
	}

	private void SwitchCharacter()
	{
		// While drawing is locked, the switch is refused and the current bee is told so through
		// RunOnSwitchCharacter(false).
		if (GameControl.Instance.GetCanDraw() == false)
		{
			GameControl.Instance.bees[_selectedBeeId].RunOnSwitchCharacter(false);
			return;
		}
		int previousBeeId = _selectedBeeId;
		// The index wraps around the stored count. For example, with 2 bees, index 1 becomes 0.
		_selectedBeeId = (_selectedBeeId + 1) % _beeCount;

		if (GameControl.Instance.bees[previousBeeId].isValidPath == false)
		{
			GameControl.Instance.bees[previousBeeId].OnDeSelected(true, true);
		}

		GameControl.Instance.bees[previousBeeId].SetBeeSelectedGlow(false);

		GameControl.Instance.bees[_selectedBeeId].SetBeeSelectedGlow(true);
		GameControl.Instance.bees[_selectedBeeId].RunOnSwitchCharacter(true);

		// The new bee counts as only temporarily selected until axis input arrives, and drawing
		// will start from its position.
		this._isTempSelected = true;

		BeeScript bee = GameControl.Instance.bees[_selectedBeeId];
		this._currentDrawingPosition = bee.transform.position;
	}
	#endregion
}
