// Stand-in for Unity's CanvasGroup: alpha and input flags shared by a UI subtree.
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;

        public bool blocksRaycasts { get; set; } = true;

        public bool interactable { get; set; } = true;
    }
}
