using UnityEngine;

/// <summary>
/// The in-level HUD with the two boost buttons.
/// </summary>
public class PlayingCanvasScript : CanvasBase
{
    public enum UIElements
    {
        LEFT,
        RIGHT
    }

    [SerializeField]
    private GameObject _leftBoostButton;

    [SerializeField]
    private GameObject _rightBoostButton;

    public void SetAvailability(UIElements element, bool available)
    {
        GameObject button = element == UIElements.LEFT ? _leftBoostButton : _rightBoostButton;
        button.SetActive(available);
    }

    public override void OnInitialize()
    {
    }

    public override void OnPostRestart()
    {
    }

    public override bool IsOtherInputAllowed()
    {
        return true;
    }
}
