// Stands in for UnityEngine.EventSystems.EventSystem: always there, nothing selected.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject => null;
    }
}
