// Stand-in for Unity's UI ScrollRect: a scroll view holding its content RectTransform.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
    }
}
