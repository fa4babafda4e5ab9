// Stand-in for Unity's Canvas: the root of a UI, with the camera and sorting it is drawn with.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }
    }
}
