// Stand-in for Unity's IEventSystemHandler: the marker base of the event handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
