// Stand-in for Unity's PointerEventData: a pointer event's screen position.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }
}
