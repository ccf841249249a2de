// Stand-in for Unity's EventSystem: the current one, the selected object, and UI raycasts over areas the host marks.
//
// Nothing is drawn, so the host says what lies under a screen point: MarkUI(gameObject, min, max) marks an
// axis-aligned rectangle in screen pixels (min = lower-left corner, max = upper-right, edges included) as
// covered by that UI object. RaycastAll returns, topmost (last marked) first, every marked object that is
// still alive and active in the hierarchy and whose rectangle holds the pointer position. FrameDriver.Reset
// clears the marks.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();
        static readonly List<(GameObject go, Vector2 min, Vector2 max)> marks = new List<(GameObject, Vector2, Vector2)>();

        static EventSystem() { FrameDriver.WorldReset += () => { enabledSystems.Clear(); marks.Clear(); }; }

        GameObject selected;

        // The enabled event system that was enabled last.
        public static EventSystem current
        {
            get
            {
                for (int i = enabledSystems.Count - 1; i >= 0; i--)
                    if (enabledSystems[i] != null) return enabledSystems[i];
                return null;
            }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

        internal override void OnEnabled()
        {
            enabledSystems.Remove(this);
            enabledSystems.Add(this);
            base.OnEnabled();
        }

        internal override void OnDisabled()
        {
            enabledSystems.Remove(this);
            base.OnDisabled();
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Vector2 p = eventData.position;
            for (int i = marks.Count - 1; i >= 0; i--)
            {
                var m = marks[i];
                if (m.go == null || !m.go.activeInHierarchy) continue;
                if (p.x >= m.min.x && p.x <= m.max.x && p.y >= m.min.y && p.y <= m.max.y)
                    raycastResults.Add(new RaycastResult { gameObject = m.go });
            }
        }

        // Stand-in only: marks a screen rectangle (pixels) as covered by a UI object, for RaycastAll.
        public static void MarkUI(GameObject gameObject, Vector2 min, Vector2 max) { marks.Add((gameObject, min, max)); }
    }
}
