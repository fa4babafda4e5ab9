// Stand-in for Unity's UI LayoutElement: the size a layout should give its element (-1 = not set).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : MonoBehaviour
    {
        public float preferredHeight { get; set; } = -1f;
    }
}
