using RC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One speech bubble of DialogCanvas's pools. Show places it above ParentObject and keeps it there
/// for a time that grows with the text, then OnDialogComplete reports back.
/// </summary>
public class SingleDialogObject : MonoBehaviour
{
    public delegate void DialogComplete(DialogCanvas.SequenceState state, Dialog dialog, SingleDialogObject holder);

    public event DialogComplete OnDialogComplete;

    [SerializeField]
    private Text _text;

    [SerializeField]
    private Vector3 _offset = new Vector3(0f, 1.5f, 0f);

    [SerializeField]
    private float _baseDuration = 1.5f;

    [SerializeField]
    private float _durationPerCharacter = 0.05f;

    private DialogCanvas.SequenceState _state;

    private Dialog _dialog;

    private bool _showing;

    private float _timeLeft;

    public GameObject ParentObject { get; set; }

    public bool InUse { get; set; }

    public bool Italics { get; set; }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void ResetHolder()
    {
        InUse = false;
        _showing = false;
        Deactivate();
    }

    /// <summary>
    /// Puts the line's text in the current language into the bubble; false when it is empty.
    /// </summary>
    public bool PopulateDialogHolder(DialogCanvas.SequenceState state, Dialog dialog)
    {
        _state = state;
        _dialog = dialog;
        _text.text = Singleton<StringManager>.Instance.GetText(dialog.Line);
        _text.fontStyle = Italics ? FontStyle.Italic : FontStyle.Normal;
        return _text.text.Length > 0;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        FollowParent();
        _timeLeft = _baseDuration + _durationPerCharacter * _text.text.Length;
        _showing = true;
    }

    private void FollowParent()
    {
        transform.position = ParentObject.transform.position + _offset;
    }

    private void Update()
    {
        if (!_showing)
        {
            return;
        }
        FollowParent();
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0f)
        {
            // Stopped before raising the event: the handler may show the next line at once.
            _showing = false;
            if (OnDialogComplete != null)
            {
                OnDialogComplete(_state, _dialog, this);
            }
        }
    }
}
