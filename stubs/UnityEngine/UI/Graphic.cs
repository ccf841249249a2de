// Stand-in for Unity's Graphic: the colour of a UI element; adding one gives the object a RectTransform and a CanvasRenderer.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
}
