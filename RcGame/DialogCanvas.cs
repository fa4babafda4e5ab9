/*
 * Shows dialog lines as speech bubbles on one canvas, taking each bubble from a small pool of
 * prefab instances per speaker group. Sequences wait in a queue, and Update starts the head once
 * the intro is over. From then on, each bubble's completion event calls PlayNextDialog, which
 * frees that bubble and shows the next line until the sequence ends, runs its callback and leaves
 * the queue. PlayInstantSequence shows a line at once, outside the queue. Start must run before
 * anything is queued, since it builds the pools and the queue; level code looks sequences up by
 * the loaded level's name plus a suffix.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using RC;

public class DialogCanvas : CanvasBase
{
    /// <summary>
    /// Playback record made per queued or instant sequence, so the same DialogSequence queued twice
    /// keeps separate progress.
    /// </summary>
    [Serializable]
    public class SequenceState
    {
        public DialogSequence _sequence;

        public PlayingState _state;

        /// <summary>
        /// Index of the line now showing; -1 means none yet, because PlayNextDialog increments
        /// before indexing, so the first line read is Dialogs[0].
        /// </summary>
        public int _currentDialogId = -1;

        public DialogSequenceComplete _completeCallback;

        /// <summary>
        /// Optional speaker-name overrides for bubble anchors; null is allowed, and GetSpeaker then
        /// uses its defaults.
        /// </summary>
        public Dictionary<string, GameObject> _speakerToObjectMap;
    }

    /// <summary>
    /// Called with the sequence whose last line has completed, before that sequence is removed from
    /// the queue.
    /// </summary>
    public delegate void DialogSequenceComplete(DialogSequence completedDialog);

    /// <summary>
    /// A sequence moves from NotPlayed to Playing when started at the queue head, and to Played
    /// after its last line.
    /// </summary>
    public enum PlayingState
    {
        NotPlayed,
        Playing,
        Played
    }

    [SerializeField]
    private GameObject _hueyDialogPrefab;

    [SerializeField]
    private GameObject _saturaDialogPrefab;

    [SerializeField]
    private GameObject _neutralDialogPrefab;

    [SerializeField]
    private GameObject _neutralPoint;

    /// <summary>
    /// Pool sizes: at most this many bubbles per group can be on screen at once, and a line that
    /// finds its pool full is skipped.
    /// </summary>
    private const int HUEY_DIALOG_COUNT = 3;

    private const int SATURA_DIALOG_COUNT = 3;

    private const int NEUTRAL_DIALOG_COUNT = 2;

    private List<SingleDialogObject> _hueyDialogs;

    private List<SingleDialogObject> _saturaDialogs;

    private List<SingleDialogObject> _neutralDialogs;

    /// <summary>
    /// Only index 0 is ever played, and it is removed when it ends.
    /// </summary>
    private List<SequenceState> _queuedSequences;

    private RectTransform _rectTransform;

    private Canvas _canvas;

    private CanvasScaler _canvasScaler;

    /// <summary>
    /// Stays -1 until the first sequence is queued into an empty queue, then stays 0; Update uses
    /// it only to idle before anything was ever queued.
    /// </summary>
    private int _currentPlayingSequenceId = -1;

    private static DialogCanvas _instance;

    /// <summary>
    /// Anchor for speakers that have no object of their own.
    /// </summary>
    private GameObject _neutralObject;

    public static DialogCanvas Instance
    {
        get
        {
            return _instance;
        }
    }

    public void DisableCanvas()
    {
        if (_canvas)
        {
            _canvas.enabled = false;
        }
    }

    private void Awake()
    {
        // A second instance destroys its own GameObject and returns before touching _instance, so
        // the first one stays the singleton.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        _canvas = GetComponent<Canvas>();
        _rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Created lazily so Update and GetSpeaker can use it before SpawnDialogObjects runs; Unity's
    /// bool test also treats a destroyed object as missing, so a new one is made.
    /// </summary>
    private GameObject GetNeutralObject()
    {
        if (_neutralObject)
        {
            return _neutralObject;
        }
        _neutralObject = new GameObject("NeutralPoint");
        return _neutralObject;
    }

    private void SpawnDialogObjects()
    {
        _hueyDialogs = new List<SingleDialogObject>();
        _saturaDialogs = new List<SingleDialogObject>();
        _neutralDialogs = new List<SingleDialogObject>();
        for (int i = 0; i < HUEY_DIALOG_COUNT; i++)
        {
            // Bubbles are parented under this canvas and hidden; wiring OnDialogComplete to
            // PlayNextDialog is how a sequence advances.
            SingleDialogObject singleDialogObject = Instantiate(_hueyDialogPrefab, Vector3.zero, Quaternion.identity, _rectTransform).GetComponent<SingleDialogObject>();

            _hueyDialogs.Add(singleDialogObject);
            singleDialogObject.GetComponent<RectTransform>().transform.LocalZ(0f);
            singleDialogObject.OnDialogComplete += PlayNextDialog;
            singleDialogObject.Deactivate();
        }
        for (int j = 0; j < SATURA_DIALOG_COUNT; j++)
        {
            SingleDialogObject singleDialogObject = Instantiate(_saturaDialogPrefab, Vector3.zero, Quaternion.identity, _rectTransform).GetComponent<SingleDialogObject>();
            _saturaDialogs.Add(singleDialogObject);
            singleDialogObject.GetComponent<RectTransform>().transform.LocalZ(0f);
            singleDialogObject.OnDialogComplete += PlayNextDialog;
            singleDialogObject.Deactivate();
        }
        for (int k = 0; k < NEUTRAL_DIALOG_COUNT; k++)
        {
            SingleDialogObject singleDialogObject = Instantiate(_neutralDialogPrefab, Vector3.zero, Quaternion.identity, _rectTransform).GetComponent<SingleDialogObject>();
            _neutralDialogs.Add(singleDialogObject);
            singleDialogObject.GetComponent<RectTransform>().transform.LocalZ(0f);
            singleDialogObject.OnDialogComplete += PlayNextDialog;
            singleDialogObject.Deactivate();
        }
        // Creates a fresh neutral point and replaces any earlier reference.
        _neutralObject = new GameObject("NeutralPoint");
    }

    private void Start()
    {
        if (UIDisplayScript.Instance)
        {
            UIDisplayScript.Instance.AddExistingCanvas(this);
        }
        else
        {
            print("[DC] UIDisplayScript not found");
        }
        // The scaler's reference resolution is set to the screen size at start, so the reference
        // matches the screen the game started on.
        _canvas.worldCamera = Camera.main;
        _canvasScaler = _canvas.GetComponent<CanvasScaler>();
        _canvasScaler.referenceResolution = new Vector2(Screen.width, Screen.height);
        // Pools and queue are built here rather than in Awake, so QueueSequence and IsPlaying need
        // this Start to have run.
        SpawnDialogObjects();
        _queuedSequences = new List<SequenceState>();
    }

    private void Update()
    {
        // Nothing to do with an empty queue, or before the first sequence was ever queued.
        if (_queuedSequences.Count <= 0 || _currentPlayingSequenceId < 0)
        {
            return;
        }
        // Queued sequences wait while the intro is running.
        if (IntroManager.Instance && IntroManager.Instance.IntroOngoing)
        {
            return;
        }
        if (_canvas && _canvas.worldCamera)
        {
            // The neutral anchor follows the horizontal centre near the top of the screen: at
            // 1920x1080 that is (960, 1026), or (960, 918) when widescreen.
            GetNeutralObject().transform.position = _canvas.worldCamera.ScreenToWorldPoint(new Vector3(0.5f * Screen.width, (!GeneralTools.IsWidescreen()) ? (0.95f * Screen.height) : (0.85f * Screen.height), 0f));
            // Called every frame, but it starts the head only once, since it acts only on
            // NotPlayed.
            PlayNextDialogSequence();
        }
    }

    private void PlayNextDialogSequence()
    {
        SequenceState sequenceState = _queuedSequences[0];
        if (sequenceState._state == PlayingState.NotPlayed)
        {
            sequenceState._state = PlayingState.Playing;
            sequenceState._currentDialogId = -1;
            // Null arguments make PlayNextDialog take the queue head and show its first line.
            PlayNextDialog(null, null, null);
        }
    }

    /// <summary>
    /// Advances a sequence by one line; it is called with nulls to start the queue head, and by a
    /// bubble's completion event with the sequence, the finished line and its holder.
    /// </summary>
    private void PlayNextDialog(SequenceState sequence, Dialog completedDialog, SingleDialogObject completedDialogHolder)
    {
        // Completions for an Ordered sequence are dropped unless the queue head is Playing;
        // Override sequences, such as instant ones, pass this check.
        if (sequence != null && sequence._sequence.AnyBehaviour == DialogBehaviour.Ordered && (_queuedSequences.Count <= 0 || _queuedSequences[0]._state != PlayingState.Playing))
        {
            return;
        }
        if (completedDialogHolder != null)
        {
            // Frees the finished bubble first so its pool can hand it out again for the next line.
            completedDialogHolder.ResetHolder();
        }
        SequenceState sequenceState = ((sequence == null) ? _queuedSequences[0] : sequence);
        if (sequenceState._currentDialogId + 1 >= sequenceState._sequence.Dialogs.Count)
        {
            sequenceState._state = PlayingState.Played;
            // The callback runs before the sequence leaves the queue, so it still sees that
            // sequence at the head, and anything it queues lands behind it. Only the queue's own
            // head is removed here, whatever its behaviour.
            if (sequenceState._completeCallback != null)
            {
                sequenceState._completeCallback(sequenceState._sequence);
            }
            print("[DC] Dialog sequence " + sequenceState._sequence.SequenceId + " ended");
            if (_queuedSequences.Count > 0 && _queuedSequences[0] == sequenceState)
            {
                _queuedSequences.RemoveAt(0);
            }
        }
        else
        {
            sequenceState._currentDialogId++;
            Dialog dialog = sequenceState._sequence.Dialogs[sequenceState._currentDialogId];
            SingleDialogObject dialogHolder = GetDialogHolder(dialog.Speaker);
            // With every holder of the speaker's pool busy, the line is skipped like an empty one.
            if (dialogHolder == null)
            {
                PlayNextDialog(sequenceState, dialog, null);
                return;
            }
            GameObject speaker = GetSpeaker(sequenceState, dialog.Speaker);
            // The bubble is anchored to this object; GetSpeaker decides which one.
            dialogHolder.ParentObject = speaker;
            dialogHolder.InUse = true;
            // HueyNeutral lines use Huey's pool but in italics; every other speaker is set upright
            // explicitly because holders are reused.
            if (dialog.Speaker == "HueyNeutral")
            {
                dialogHolder.Italics = true;
            }
            else
            {
                dialogHolder.Italics = false;
            }
            if (dialogHolder.PopulateDialogHolder(sequenceState, dialog))
            {
                dialogHolder.Show();
            }
            else
            {
                // A false return skips the line, and the holder is passed on so the recursive call
                // frees it before the next line.
                PlayNextDialog(sequenceState, dialog, dialogHolder);
            }
        }
    }

    /// <summary>
    /// True if any bubble in any pool is in use, including instant ones, whatever the queue holds.
    /// </summary>
    public bool IsPlaying()
    {
        for (int i = 0; i < _hueyDialogs.Count; i++)
        {
            if (_hueyDialogs[i].InUse)
            {
                return true;
            }
        }
        for (int j = 0; j < _saturaDialogs.Count; j++)
        {
            if (_saturaDialogs[j].InUse)
            {
                return true;
            }
        }
        for (int k = 0; k < _neutralDialogs.Count; k++)
        {
            if (_neutralDialogs[k].InUse)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Huey and HueyNeutral share the Huey pool, Satura has its own, and any other name uses the
    /// neutral pool; returns the first free holder, or null when all are in use.
    /// </summary>
    private SingleDialogObject GetDialogHolder(string speaker)
    {
        if (speaker == "Huey" || speaker == "HueyNeutral")
        {
            for (int i = 0; i < _hueyDialogs.Count; i++)
            {
                if (!_hueyDialogs[i].InUse)
                {
                    return _hueyDialogs[i];
                }
            }
        }
        else if (speaker == "Satura")
        {
            for (int j = 0; j < _saturaDialogs.Count; j++)
            {
                if (!_saturaDialogs[j].InUse)
                {
                    return _saturaDialogs[j];
                }
            }
        }
        else
        {
            for (int k = 0; k < _neutralDialogs.Count; k++)
            {
                if (!_neutralDialogs[k].InUse)
                {
                    return _neutralDialogs[k];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lookup order: the sequence's own map, then the blue bee for Huey or the red bee for Satura
    /// if GameControl returns one, then the scene object named Void for Boss, else the neutral
    /// point. A mapped name wins even over the bees, and HueyNeutral without a map entry gets the
    /// neutral point.
    /// </summary>
    private GameObject GetSpeaker(SequenceState sequenceState, string speaker)
    {
        if (sequenceState._speakerToObjectMap != null && sequenceState._speakerToObjectMap.ContainsKey(speaker))
        {
            return sequenceState._speakerToObjectMap[speaker];
        }
        if (speaker == "Huey" && GameControl.Instance && GameControl.Instance.GetBee(Tags.BLUE))
        {
            return GameControl.Instance.GetBee(Tags.BLUE);
        }
        if (speaker == "Satura" && GameControl.Instance && GameControl.Instance.GetBee(Tags.RED))
        {
            return GameControl.Instance.GetBee(Tags.RED);
        }
        if (speaker == "Boss")
        {
            GameObject boss = GameObject.Find("Void");
            if (boss)
            {
                return boss;
            }
        }
        return GetNeutralObject();
    }

    /// <summary>
    /// Adds a sequence at the back of the queue; a later Update starts it once it is the head.
    /// </summary>
    public void QueueSequence(DialogSequence sequence, Dictionary<string, GameObject> speakerToObjectMap = null, DialogSequenceComplete dialogCompleteCallback = null)
    {
        SequenceState sequenceState = new SequenceState();
        sequenceState._sequence = sequence;
        sequenceState._state = PlayingState.NotPlayed;
        sequenceState._speakerToObjectMap = speakerToObjectMap;
        sequenceState._completeCallback = dialogCompleteCallback;
        _queuedSequences.Add(sequenceState);
        // A count of 1 means the queue was empty, which arms Update via _currentPlayingSequenceId.
        if (_queuedSequences.Count == 1)
        {
            _currentPlayingSequenceId = 0;
        }
    }

    /// <summary>
    /// Shows the first line at once without queueing. The shared DialogSequence is switched to
    /// Override, so its completion events pass PlayNextDialog's Ordered check and further lines
    /// follow from there. Because it is never in the queue, ending it removes nothing, and if no
    /// holder is free nothing shows and the callback never runs.
    /// </summary>
    public void PlayInstantSequence(DialogSequence sequence, Dictionary<string, GameObject> speakerToObjectMap = null, DialogSequenceComplete dialogCompleteCallback = null)
    {
        SequenceState sequenceState = new SequenceState();
        sequenceState._sequence = sequence;
        sequenceState._state = PlayingState.NotPlayed;
        sequenceState._speakerToObjectMap = speakerToObjectMap;
        sequenceState._completeCallback = dialogCompleteCallback;
        // The first dialog is shown here directly, so PlayNextDialog continues at index 1.
        sequenceState._currentDialogId = 0;
        Dialog dialog = sequenceState._sequence.Dialogs[0];
        sequenceState._sequence.AnyBehaviour = DialogBehaviour.Override;
        print("[DC] Instant Dialog: " + dialog);
        print("[DC] Instant Dialog Speaker: " + dialog.Speaker);
        SingleDialogObject dialogHolder = GetDialogHolder(dialog.Speaker);
        if (dialogHolder)
        {
            // Added after any caller callback, so it runs after that callback when the sequence
            // ends.
            sequenceState._completeCallback += delegate
            {
                // The holder was freed when its line ended; in use again, it is another bubble's.
                if (!dialogHolder.InUse)
                {
                    dialogHolder.ResetHolder();
                }
            };
            GameObject speaker = GetSpeaker(sequenceState, dialog.Speaker);
            dialogHolder.ParentObject = speaker;
            dialogHolder.InUse = true;
            if (dialog.Speaker == "HueyNeutral")
            {
                dialogHolder.Italics = true;
            }
            else
            {
                dialogHolder.Italics = false;
            }
            dialogHolder.PopulateDialogHolder(sequenceState, dialog);
            dialogHolder.Show();
        }
    }

    public override void OnInitialize()
    {
        if (!PPrefWrapper.HasKey(PlayerPrefString.RESTARTLEVEL))
        {
        }
        // Points the canvas at whatever Camera.main is at initialize time.
        _canvas.worldCamera = Camera.main;
    }

    public override void OnPostRestart()
    {
    }

    /// <summary>
    /// The key is the level name plus _sp, so Level3 gives Level3_sp; the same key finds an
    /// optional DialogObjectMapper for speaker anchors. With no sequence, nothing is queued.
    /// </summary>
    public void QueueLevelStartDialogs()
    {
        print("[DC] Queuing Level Start Dialogs");
        string loadedLevelName = GeneralTools.GetLoadedLevelName();
        string sequenceString = loadedLevelName + "_sp";
        DialogSequence dialogSequence = Singleton<StringManager>.Instance.GetDialogSequence(sequenceString);
        if (dialogSequence != null)
        {
            DialogObjectMapper mapper = DialogObjectMapper.GetMapper(sequenceString);
            Dictionary<string, GameObject> map = null;
            if (mapper)
            {
                map = mapper.GetMap();
            }
            QueueSequence(dialogSequence, map);
        }
    }

    /// <summary>
    /// Tries level name plus _mp plus the id first, such as Level3_mp2, then the shared Level3_mp;
    /// the mapper is looked up by whichever key matched.
    /// </summary>
    public void QueueMidpointDialog(int midpointId)
    {
        string loadedLevelName = GeneralTools.GetLoadedLevelName();
        string sequenceString = loadedLevelName + "_mp" + midpointId;
        DialogSequence dialogSequence = Singleton<StringManager>.Instance.GetDialogSequence(sequenceString);
        if (dialogSequence == null)
        {
            sequenceString = loadedLevelName + "_mp";
            dialogSequence = Singleton<StringManager>.Instance.GetDialogSequence(sequenceString);
        }
        if (dialogSequence != null)
        {
            DialogObjectMapper mapper = DialogObjectMapper.GetMapper(sequenceString);
            Dictionary<string, GameObject> map = null;
            if (mapper)
            {
                map = mapper.GetMap();
            }
            QueueSequence(dialogSequence, map);
        }
    }

    /// <summary>
    /// Uses the same _ep key as QueueEndpointDialogs, so callers can check before waiting on that
    /// method's callback.
    /// </summary>
    public bool HasEndLevelDialogs()
    {
        string loadedLevelName = GeneralTools.GetLoadedLevelName();
        string sequenceString = loadedLevelName + "_ep";
        print("[DC] Checking " + sequenceString);
        DialogSequence dialogSequence = Singleton<StringManager>.Instance.GetDialogSequence(sequenceString);
        if (dialogSequence == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// With no _ep sequence, nothing is queued and the callback never runs.
    /// </summary>
    public void QueueEndpointDialogs(DialogSequenceComplete dialogCompleteCallback)
    {
        string loadedLevelName = GeneralTools.GetLoadedLevelName();
        string sequenceString = loadedLevelName + "_ep";
        DialogSequence dialogSequence = Singleton<StringManager>.Instance.GetDialogSequence(sequenceString);
        if (dialogSequence != null)
        {
            DialogObjectMapper mapper = DialogObjectMapper.GetMapper(sequenceString);
            Dictionary<string, GameObject> map = null;
            if (mapper)
            {
                map = mapper.GetMap();
            }
            QueueSequence(dialogSequence, map, dialogCompleteCallback);
        }
    }

    /// <summary>
    /// Dialog bubbles never block other input.
    /// </summary>
    public override bool IsOtherInputAllowed()
    {
        return true;
    }
}
