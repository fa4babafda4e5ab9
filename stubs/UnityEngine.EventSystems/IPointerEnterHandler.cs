// Stand-in for Unity's IPointerEnterHandler: told when the pointer enters (called by the host's part).
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
