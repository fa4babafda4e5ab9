// Stand-in for Unity's UI Text: a Graphic holding a string with its font style and size.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public FontStyle fontStyle { get; set; }

        public int fontSize { get; set; } = 14;
    }
}
