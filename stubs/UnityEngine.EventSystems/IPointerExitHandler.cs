// Stand-in for Unity's IPointerExitHandler: told when the pointer leaves (called by the host's part).
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
