/*
 * Shows short messages on UI Text that fade out through DOTween, and shows or hides a help panel.
 * Other code reaches it through Singleton<MMToolDisplayText>.Instance, as MMSaver does.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MMToolDisplayText : Singleton<MMToolDisplayText>
{
    [SerializeField]
    private Text _toolText;
    [SerializeField]
    private Text _saveText;
    [SerializeField]
    private Text _helpText;
    [SerializeField]
    private Image _helpTextPanel;

    private bool _isHelpOn;

    void Awake()
    {

    }
	
    public void FlashText(string text)
    {
        // DOComplete ends any running fade first, so a new message starts fully visible instead of
        // following the old tween.
        _toolText.DOComplete();
        _toolText.text = text;
        _toolText.SetAlpha(1f);
        _toolText.DOFade(0f, 1.0f);
    }

    public void FlashSaveText(string text)
    {
        _saveText.DOComplete();
        _saveText.text = text;
        _saveText.SetAlpha(1f);
        // The save text stays fully visible for 1 s and then fades over 1 s.
        _saveText.DOFade(0f, 1.0f).SetDelay(1.0f);
    }

    public void ToggleHelpText()
    {
        // The flag starts false, so the first toggle activates the panel.
        _isHelpOn = !_isHelpOn;
        _helpTextPanel.gameObject.SetActive(_isHelpOn);
    }

    public void SetHelpText(string newText)
    {
        _helpText.text = newText;
    }
}
