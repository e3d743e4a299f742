// Stand-in for the Unity engine, written for this project's calls; not the engine.
// Sphere colliders, overlap queries and impulses on rigidbodies; nothing integrates motion.

namespace UnityEngine
{
    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.All<Collider>().FindAll(c => c.Touches(position, radius)).ToArray();
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual float extent => 0;

        internal bool Touches(Vector3 center, float radius) => Vector3.Distance(transform.position, center) <= radius + extent;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float extent => radius;
    }

    public enum ForceMode
    {
        Impulse
    }

    // A body of unit mass; forces are applied as impulses.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        // Pushes away from the blast, weaker with distance; the upwards modifier lifts the push.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            Vector3 away = transform.position - explosionPosition + new Vector3(0, upwardsModifier, 0);
            float length = Vector3.Distance(away, Vector3.zero);
            if (distance <= explosionRadius && length > 0)
                velocity += away * (explosionForce * (1 - distance / explosionRadius) / length);
        }

        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
    }

    public struct LayerMask { }

    public struct RaycastHit { }
}
