// Stand-in for Unity's EventSystem: the current event system and the UI object it has selected.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        private void Awake()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}
