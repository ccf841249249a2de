// Stand-in for Unity's UI Button: onClick, which the host invokes to click (a test checks interactable first).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent clicked;
        int clickedOwnerId;

        // Listeners added with AddListener are runtime ones: a copy made by Instantiate starts with none, as in Unity.
        public ButtonClickedEvent onClick
        {
            get
            {
                if (clicked == null || clickedOwnerId != GetInstanceID()) { clicked = new ButtonClickedEvent(); clickedOwnerId = GetInstanceID(); }
                return clicked;
            }
        }
    }
}
