// Stand-in for Unity's IDragHandler: receives drag moves (called by the host's part).
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
