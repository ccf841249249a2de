// Stand-in for Unity's Collision, Collision2D and their contact points: the host builds them and sends them with the collision messages.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }

        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    public struct ContactPoint2D
    {
        public ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }

        public Vector2 point { get; }
        public Vector2 normal { get; }
    }

    public class Collision
    {
        // Stand-in only: a collision with the other object.
        public Collision(GameObject other, params ContactPoint[] contacts)
        {
            gameObject = other;
            this.contacts = contacts;
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint[] contacts { get; }
    }

    public class Collision2D
    {
        // Stand-in only: a collision with the other object (its Collider2D, if any, is the one hit).
        public Collision2D(GameObject other, params ContactPoint2D[] contacts)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
            this.contacts = contacts;
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider2D collider { get; }
        public ContactPoint2D[] contacts { get; }
    }
}
