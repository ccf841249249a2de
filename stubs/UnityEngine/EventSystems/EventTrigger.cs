// Stand-in for Unity's EventTrigger: the pointer callbacks a subclass overrides; the host calls OnPointerClick to click.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}
