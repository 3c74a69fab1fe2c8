// Stand-in of the Unity engine, not the engine: vectors and a plain rigidbody step; contacts come from the host.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        Vector3 force;

        public void AddForce(Vector3 f) { force = force + f; }

        // One step of game time: forces to velocity, drag, velocity to position.
        internal void Step(float dt)
        {
            // Unlike Unity, no gravity and no collisions act here: a body moves only by forces,
            // drag and the velocity code sets.
            velocity = (velocity + force * dt) * System.Math.Max(0, 1 - drag * dt);
            force = Vector3.zero;
            transform.position = transform.position + velocity * dt;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public Collision(GameObject other) { gameObject = other; }
    }
}
