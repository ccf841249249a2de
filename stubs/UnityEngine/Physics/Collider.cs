// Stand-in for Unity's 3D and 2D colliders: shapes kept for the code to read and a world bounds box; no collision detection.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The world axis-aligned box (a point at the object's position for shapes without a size).
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal static Vector3 AbsScale(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Rotation is left out: the box is the transform position plus center, sized by lossyScale * size.
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(scale, center), AbsScale(Vector3.Scale(scale, size)));
            }
        }
    }

    public class CapsuleCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // The world axis-aligned box (a point at the object's position plus offset for shapes without a size).
        public virtual Bounds bounds { get { return new Bounds(Center(), Vector3.zero); } }

        internal Vector3 Center()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return new Vector3(p.x + s.x * offset.x, p.y + s.y * offset.y, p.z);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        // Rotation is left out: the box is sized by lossyScale * size, flat in z.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(Center(), new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), 0f));
            }
        }
    }

    public class PolygonCollider2D : Collider2D { }
}
