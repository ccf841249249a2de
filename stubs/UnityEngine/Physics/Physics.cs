// Stand-in for Unity's Physics and RaycastHit: gravity, a Raycast against the enabled BoxColliders' world boxes, and the fixed-step motion of bodies.
namespace UnityEngine
{
    public static class Physics
    {
        static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
        const int IgnoreRaycastLayer = 2;

        public static Vector3 gravity { get; set; } = DefaultGravity;

        static Physics()
        {
            FrameDriver.PhysicsStep += Step;
            FrameDriver.WorldReset += () => gravity = DefaultGravity;
        }

        // Runs the static constructor, which hooks the fixed step (the bodies call it).
        internal static void Hook() { }

        // Moves every non-kinematic body on an active object by its velocity (and gravity).
        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject go in GameObject.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (c is Rigidbody rb) rb.Move(dt);
                    else if (c is Rigidbody2D rb2) rb2.Move(dt);
                }
            }
        }

        // The nearest enabled BoxCollider on an active object that the ray enters within maxDistance
        // (colliders the ray starts inside and the Ignore Raycast layer are not hit, as in Unity).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Ray ray = new Ray(origin, direction);
            bool found = false;
            foreach (GameObject go in GameObject.Live())
            {
                if (!go.activeInHierarchy || go.layer == IgnoreRaycastLayer) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled || !box.bounds.IntersectRay(ray, out float distance)) continue;
                    if (distance < 0f || distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                    hitInfo = new RaycastHit(box, distance);
                    found = true;
                }
            }
            return found;
        }
    }

    public struct RaycastHit
    {
        readonly Collider hitCollider;
        readonly float hitDistance;

        internal RaycastHit(Collider collider, float distance)
        {
            hitCollider = collider;
            hitDistance = distance;
        }

        public Collider collider { get { return hitCollider; } }
        public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
        public float distance { get { return hitDistance; } }
    }
}
