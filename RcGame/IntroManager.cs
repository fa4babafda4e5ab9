/*
 * Hints wait in a first-in, first-out queue until StartIntro runs. PlayNextEvent dequeues one into
 * _current and schedules BeginEvent after its delay through TweenUtilities. BeginEvent sets the
 * hint up and raises _waitingForEnter. Update polls for Enter, undoes the hint and calls
 * PlayNextEvent again. An empty queue calls EndIntro. Awake must run before any hint begins,
 * because it records the text position and box size that every hint starts from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a level's tutorial hints in the order they were queued. Each hint waits its delay, runs
/// its init callback, shows its text and lifts the given objects' sprites to the UI layer; "Enter"
/// runs its exit callback and moves on. After the last hint the intro ends.
/// </summary>
public class IntroManager : MonoBehaviour
{
    private class IntroEvent
    {
        public rc_string Text;

        public float Delay;

        public Action Init;

        public Action Exit;

        public GameObject[] Highlights;

        public bool AutoSize;
    }

    [SerializeField]
    private Text _hintText;

    [SerializeField]
    private RectTransform _hintBox;

    [SerializeField]
    private int _charactersPerLine = 40;

    [SerializeField]
    private float _lineHeight = 40f;

    /// <summary>
    /// Set in Awake, so the IntroManager awakened last is the one returned.
    /// </summary>
    private static IntroManager _instance;

    private Queue<IntroEvent> _events = new Queue<IntroEvent>();

    private IntroEvent _current;

    private bool _waitingForEnter;

    private Action _onComplete;

    private bool _enableDrawing;

    /// <summary>
    /// Base values taken in Awake and put back when each hint begins, so OffsetTextPosition and
    /// AutoSize only affect one hint.
    /// </summary>
    private Vector3 _textPosition;

    private Vector2 _boxSize;

    /// <summary>
    /// Maps each lifted sprite to its own layer. The key check means a sprite under two highlights
    /// is recorded once, with its true layer rather than UI.
    /// </summary>
    private Dictionary<SpriteRenderer, string> _oldLayers = new Dictionary<SpriteRenderer, string>();

    public static IntroManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// True from StartIntro until the queue runs dry.
    /// </summary>
    public bool IntroOngoing { get; private set; }

    private void Awake()
    {
        _instance = this;
        _textPosition = _hintText.transform.position;
        _boxSize = _hintBox.sizeDelta;
        _hintText.enabled = false;
    }

    public void EnqueueIntroEvent(rc_string text, GameObject[] highlights)
    {
        EnqueueIntroEventWithInitCallback(text, 0f, null, null, highlights);
    }

    public void EnqueueIntroEventWithInitCallback(rc_string text, Action init, Action exit, GameObject[] highlights)
    {
        EnqueueIntroEventWithInitCallback(text, 0f, init, exit, highlights);
    }

    public void EnqueueIntroEventWithInitCallback(rc_string text, float delay, Action init, Action exit, GameObject[] highlights)
    {
        _events.Enqueue(new IntroEvent { Text = text, Delay = delay, Init = init, Exit = exit, Highlights = highlights });
    }

    /// <summary>
    /// Like EnqueueIntroEventWithInitCallback, but the hint box's height is fitted to the text.
    /// </summary>
    public void EnqueueIntroEventWithInitCallbackAutoSize(rc_string text, float delay, Action init, Action exit, GameObject[] highlights)
    {
        _events.Enqueue(new IntroEvent { Text = text, Delay = delay, Init = init, Exit = exit, Highlights = highlights, AutoSize = true });
    }

    /// <summary>
    /// If the queue is already empty, the intro ends within this call and onComplete runs before it
    /// returns.
    /// </summary>
    public void StartIntro(Action onComplete, bool enableDrawing)
    {
        _onComplete = onComplete;
        _enableDrawing = enableDrawing;
        IntroOngoing = true;
        PlayNextEvent();
    }

    /// <summary>
    /// Moves the hint text from its usual place, for the current hint only.
    /// </summary>
    public void OffsetTextPosition(Vector3 offset)
    {
        _hintText.transform.position = _textPosition + offset;
    }

    private void PlayNextEvent()
    {
        if (_events.Count == 0)
        {
            EndIntro();
            return;
        }
        _current = _events.Dequeue();
        // During the delay _waitingForEnter is false, so Enter presses are ignored until the hint
        // shows.
        TweenUtilities.RunAfterDelay(BeginEvent, _current.Delay);
    }

    private void BeginEvent()
    {
        string text = Singleton<StringManager>.Instance.GetText(_current.Text);
        _hintText.transform.position = _textPosition;
        _hintBox.sizeDelta = _boxSize;
        if (_current.AutoSize)
        {
            // Ceiling division. With 85 characters and 40 per line, (85 + 39) / 40 = 3 lines, and
            // the height is 3 × 40 = 120; the width stays as recorded.
            int lines = (text.Length + _charactersPerLine - 1) / _charactersPerLine;
            _hintBox.sizeDelta = new Vector2(_boxSize.x, lines * _lineHeight);
        }
        // Init runs after the reset but before the text shows, so an OffsetTextPosition call
        // inside it holds for this hint.
        if (_current.Init != null)
        {
            _current.Init();
        }
        _hintText.text = text;
        _hintText.enabled = true;
        foreach (GameObject highlight in _current.Highlights)
        {
            // Only active child sprites are found, nested ones included.
            foreach (SpriteRenderer sprite in highlight.GetComponentsInChildren<SpriteRenderer>())
            {
                if (!_oldLayers.ContainsKey(sprite))
                {
                    _oldLayers.Add(sprite, sprite.sortingLayerName);
                    sprite.sortingLayerName = SortingLayers.UI;
                }
            }
        }
        _waitingForEnter = true;
    }

    private void Update()
    {
        // GetButtonDown fires once per press of the "Enter" input button.
        if (!_waitingForEnter || !Input.GetButtonDown("Enter"))
        {
            return;
        }
        // Cleared first, so a further press before the next hint begins does nothing.
        _waitingForEnter = false;
        if (_current.Exit != null)
        {
            _current.Exit();
        }
        // Exit has already run while the sprites were still lifted; every recorded layer is then
        // restored.
        foreach (KeyValuePair<SpriteRenderer, string> oldLayer in _oldLayers)
        {
            oldLayer.Key.sortingLayerName = oldLayer.Value;
        }
        _oldLayers.Clear();
        _hintText.enabled = false;
        PlayNextEvent();
    }

    private void EndIntro()
    {
        IntroOngoing = false;
        _hintText.enabled = false;
        // Drawing is enabled before onComplete, so the callback already sees drawing allowed.
        if (_enableDrawing)
        {
            GameControl.Instance.EnableDrawing();
        }
        if (_onComplete != null)
        {
            _onComplete();
        }
    }
}
