using UnityEngine.UI;

/// <summary>
/// A dropdown item for one language: turning its toggle on switches StringManager to it.
/// </summary>
public class LanguageItemScript : DropdownMenuItem
{
    private string _language;

    public Toggle Toggle
    {
        get
        {
            return GetComponentInChildren<Toggle>(true);
        }
    }

    public void Init(int index, string language)
    {
        _language = language;
        SetText(language);
    }

    public void SetDropdown(BetterDropdown dropdown)
    {
        Dropdown = dropdown;
    }

    public void OnValueChanged(bool isOn)
    {
        if (isOn)
        {
            Singleton<StringManager>.Instance.SetLanguage(_language);
            Dropdown.CurrItem = this;
        }
    }
}
