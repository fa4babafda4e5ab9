// Stand-in for Unity's IPointerDownHandler: receives pointer presses (called by the host's part).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
