// Stand-in for Unity's IPointerUpHandler: receives pointer releases (called by the host's part).
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
