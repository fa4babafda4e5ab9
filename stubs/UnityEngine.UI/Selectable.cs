// Stand-in for Unity's UI Selectable: a UI control with its navigation links and interactable flag.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public Navigation navigation { get; set; }

        public bool interactable { get; set; } = true;
    }
}
