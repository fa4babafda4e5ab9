// Stand-in for Unity's PointerEventData: the screen position and button of a pointer event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public InputButton button { get; set; }
    }
}
