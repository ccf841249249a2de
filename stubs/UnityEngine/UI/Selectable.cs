// Stand-in for Unity's Selectable: the interactable flag of buttons and input fields; adding one gives the object a RectTransform.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
}
