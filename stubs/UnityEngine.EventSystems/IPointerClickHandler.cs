// Stand-in for Unity's IPointerClickHandler: receives clicks (called by the host's part).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
