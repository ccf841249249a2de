// Stand-in for Unity's Rigidbody and Rigidbody2D: they keep velocity, AddForce changes it, and each fixed step moves non-kinematic bodies.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        static Rigidbody() { Physics.Hook(); }

        public Vector3 velocity;
        public Vector3 centerOfMass;
        public bool freezeRotation;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The velocity changes at once in this stub, while Unity stores the force and applies
            // it in its next physics step.
            if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else velocity += force;
        }

        internal void Move(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            // No collision is checked here, unlike Unity.
            transform.position += velocity * dt;
        }
    }

    public class Rigidbody2D : Component
    {
        static Rigidbody2D() { Physics.Hook(); }

        // Unity's default 2D gravity.
        static readonly Vector2 Gravity = new Vector2(0f, -9.81f);

        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Force) velocity += force / mass * Time.fixedDeltaTime;
            else velocity += force / mass;
        }

        internal void Move(float dt)
        {
            if (isKinematic) return;
            velocity += Gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }
}
