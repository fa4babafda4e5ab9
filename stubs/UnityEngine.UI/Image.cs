// Stand-in for Unity's UI Image: a Graphic showing a sprite.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
