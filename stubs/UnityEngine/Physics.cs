// Stand-in of the engine (not the engine): box colliders, triggers, a character controller that
// lands on what is under it, and rigidbodies that fly by impulse, written from what the scripts in
// src/ call. Rotation is ignored and there is no gravity on rigidbodies.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    // A box of size around the transform's position plus center.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public bool isTrigger;

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;

        internal bool Overlaps(Collider other) =>
            Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y && Min.z < other.Max.z && other.Min.z < Max.z;
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            float bottom = Min.y;
            transform.position = transform.position + motion;
            if (motion.y >= 0f)
            {
                return;
            }
            foreach (Collider solid in Host.Colliders().Where(c => c != this && !c.isTrigger && Overlaps(c) && bottom >= c.Max.y - 0.001f))
            {
                transform.position = transform.position + new Vector3(0f, solid.Max.y - Min.y, 0f);
            }
        }
    }

    // Mass 1: an impulse adds the force to the velocity, and the host moves the body by it each frame.
    public class Rigidbody : Component
    {
        internal Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force;
        }
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Host.Colliders().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(position, c) <= radius);

        static float Distance(Vector3 point, Collider box)
        {
            Vector3 min = box.Min, max = box.Max;
            Vector3 nearest = new Vector3(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y), Math.Clamp(point.z, min.z, max.z));
            return (point - nearest).magnitude;
        }
    }
}
