// Stand-in for Unity's FontStyle: the style of a UI Text.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }
}
