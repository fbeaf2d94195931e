// Stand-in for Unity's Vector3, Rigidbody and colliders: plain motion on a fixed step and box overlaps for triggers.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        private Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            acceleration = acceleration + force;
        }

        internal void Step(float dt)
        {
            // Unlike a Unity Rigidbody with default settings, no gravity is added here.
            velocity = (velocity + acceleration * dt) * System.Math.Max(0f, 1f - drag * dt);
            acceleration = Vector3.zero;
            transform.position = transform.position + velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // Unlike Unity's box colliders, this test ignores rotation, scale and a center offset.
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }
}
