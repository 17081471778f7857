// Stand-in for Unity's physics (UnityEngine.Rigidbody, colliders, Physics): axis-aligned boxes without
// rotation, gravity, push-out of solid colliders, and the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += Vector3.Scale(force, 1 / mass);

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // The world box: scaled by the object's scale, not rotated.
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.localScale, middle = transform.position + Vector3.Scale(center, scale);
            Vector3 half = Vector3.Scale(size, scale);
            half = new Vector3(Math.Abs(half.x) / 2, Math.Abs(half.y) / 2, Math.Abs(half.z) / 2);
            min = middle - half;
            max = middle + half;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static HashSet<(BoxCollider, BoxCollider)> inside = new HashSet<(BoxCollider, BoxCollider)>();

        static List<T> Active<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static bool Holds(Vector3 min, Vector3 max, Vector3 point) => Enumerable.Range(0, 3).All(i => point[i] >= min[i] && point[i] <= max[i]);

        // True when the segment crosses an active collider on a layer of layerMask, triggers included,
        // other than one holding start.
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            foreach (BoxCollider collider in Active<BoxCollider>())
            {
                collider.Bounds(out Vector3 min, out Vector3 max);
                if ((layerMask & 1 << collider.gameObject.layer) == 0 || Holds(min, max, start)) continue;
                float enter = 0, leave = 1;
                for (int i = 0; i < 3 && enter <= leave; i++)
                {
                    float d = end[i] - start[i];
                    if (Math.Abs(d) < 1e-7f)
                    {
                        if (start[i] < min[i] || start[i] > max[i]) leave = -1;
                        continue;
                    }
                    float a = (min[i] - start[i]) / d, b = (max[i] - start[i]) / d;
                    enter = Math.Max(enter, Math.Min(a, b));
                    leave = Math.Min(leave, Math.Max(a, b));
                }
                if (enter <= leave) return true;
            }
            return false;
        }

        // One physics step: bodies fall and move, are pushed out of solid colliders along the axis of
        // least overlap, then pairs that start touching or overlapping a trigger get their messages.
        internal static void Step()
        {
            List<BoxCollider> colliders = Active<BoxCollider>();
            var nowTouching = new Dictionary<(BoxCollider, BoxCollider), ContactPoint>();
            var nowInside = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    if (body.useGravity) body.velocity += Vector3.Scale(gravity, Time.deltaTime);
                    body.transform.position += Vector3.Scale(body.velocity, Time.deltaTime);
                }
                foreach (BoxCollider own in colliders.Where(c => ReferenceEquals(c.gameObject, body.gameObject)))
                    foreach (BoxCollider other in colliders.Where(c => !ReferenceEquals(c.gameObject, body.gameObject)))
                    {
                        own.Bounds(out Vector3 a0, out Vector3 a1);
                        other.Bounds(out Vector3 b0, out Vector3 b1);
                        Vector3 overlap = default, middle = default;
                        for (int i = 0; i < 3; i++)
                        {
                            overlap[i] = Math.Min(a1[i], b1[i]) - Math.Max(a0[i], b0[i]);
                            middle[i] = (Math.Min(a1[i], b1[i]) + Math.Max(a0[i], b0[i])) / 2;
                        }
                        if (overlap.x <= 0 || overlap.y <= 0 || overlap.z <= 0) continue;
                        if (own.isTrigger || other.isTrigger)
                        {
                            nowInside.Add((own, other));
                            continue;
                        }
                        if (body.isKinematic) continue;
                        int axis = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
                        float side = a0[axis] + a1[axis] >= b0[axis] + b1[axis] ? 1 : -1;
                        Vector3 position = body.transform.position, velocity = body.velocity, normal = default;
                        position[axis] += side * overlap[axis];
                        body.transform.position = position;
                        if (velocity[axis] * side < 0) velocity[axis] = 0;
                        body.velocity = velocity;
                        normal[axis] = side;
                        nowTouching[(own, other)] = new ContactPoint { point = middle, normal = normal };
                    }
            }
            foreach (var pair in nowTouching.Where(p => !touching.Contains(p.Key)))
            {
                (BoxCollider own, BoxCollider other) = pair.Key;
                ContactPoint[] contacts = { pair.Value };
                own.gameObject.Message("OnCollisionEnter", new Collision { gameObject = other.gameObject, contacts = contacts });
                other.gameObject.Message("OnCollisionEnter", new Collision { gameObject = own.gameObject, contacts = contacts });
            }
            foreach ((BoxCollider own, BoxCollider other) in nowInside.Except(inside))
            {
                own.gameObject.Message("OnTriggerEnter", other);
                other.gameObject.Message("OnTriggerEnter", own);
            }
            foreach ((BoxCollider own, BoxCollider other) in inside.Except(nowInside))
            {
                own.gameObject.Message("OnTriggerExit", other);
                other.gameObject.Message("OnTriggerExit", own);
            }
            touching = new HashSet<(BoxCollider, BoxCollider)>(nowTouching.Keys);
            inside = nowInside;
        }
    }
}
