using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button whose text shows only while it is the selected one.
/// </summary>
public class ShowTextOnSelectedButtonScript : MonoBehaviour
{
    public Text _text;

    private static ShowTextOnSelectedButtonScript _selected;

    public static void SetSelected(ShowTextOnSelectedButtonScript selected)
    {
        if (_selected)
        {
            _selected._text.enabled = false;
        }
        selected._text.enabled = true;
        _selected = selected;
    }
}
