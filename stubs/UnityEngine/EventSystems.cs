// Stand-in for Unity's EventSystem (the selected UI object).
namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : MonoBehaviour
    {
        // The first enabled EventSystem on an active object.
        public static EventSystem current
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                {
                    EventSystem es = go.GetComponent<EventSystem>();
                    if (es != null && es.enabled) return es;
                }
                return null;
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
