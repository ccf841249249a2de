// Stand-in for Unity's RaycastResult: the UI object a raycast hit.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
