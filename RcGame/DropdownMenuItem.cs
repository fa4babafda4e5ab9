using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of a BetterDropdown menu; its label is the Text in its children, shown bold while
/// highlighted.
/// </summary>
public class DropdownMenuItem : MonoBehaviour
{
    [SerializeField]
    private bool _canCloseOnSelect = true;

    public BetterDropdown Dropdown { get; set; }

    private Text Label
    {
        get
        {
            return GetComponentInChildren<Text>(true);
        }
    }

    public void SetText(string text)
    {
        Label.text = text;
    }

    public void Highlight()
    {
        Label.fontStyle = FontStyle.Bold;
    }

    /// <summary>
    /// Whether selecting this item closes the open menu.
    /// </summary>
    public virtual bool CanCloseOnSelect()
    {
        return _canCloseOnSelect;
    }

    public virtual void OnSelected(bool selected, bool fromNavigation)
    {
        if (selected)
        {
            Highlight();
        }
        else
        {
            Label.fontStyle = FontStyle.Normal;
        }
    }
}
