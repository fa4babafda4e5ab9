// Stand-in for Unity's UI CanvasScaler: the resolution its Canvas is laid out for.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}
