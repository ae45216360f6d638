// Stand-in for Unity's physics, plain: a Collider is a box of a given size on its object, axis-aligned
// in world space. Each frame overlapping pairs under different roots get OnTriggerEnter/OnTriggerExit
// (either one a trigger) or OnCollisionStay (neither); Raycast finds the nearest box that a ray enters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;

        internal Transform root
        {
            get
            {
                Transform t = transform;
                while (t.parent != null)
                    t = t.parent;
                return t;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Active => Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().ToList();

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (aMin[axis] >= bMax[axis] || bMin[axis] >= aMax[axis])
                    return false;
            }
            return true;
        }

        static void Send(Collider to, string message, object argument)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                b.Send(message, argument);
        }

        internal static void Step()
        {
            List<Collider> all = Active;
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.root == b.root || !Overlap(a, b))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        now.Add((a, b));
                        if (touching.Contains((a, b)))
                            continue;
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionStay", new Collision(b.gameObject));
                        Send(b, "OnCollisionStay", new Collision(a.gameObject));
                    }
                }
            }
            List<Collider> stillActive = Active;
            foreach ((Collider a, Collider b) in touching)
            {
                if (now.Contains((a, b)) || !stillActive.Contains(a) || !stillActive.Contains(b))
                    continue;
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
            touching = now;
        }

        internal static void Clear()
        {
            touching.Clear();
        }

        /// <summary>The nearest box that the ray enters, skipping boxes that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Active)
            {
                Vector3 min = c.min, max = c.max;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float o = origin[axis], lo = min[axis], hi = max[axis];
                    inside &= o > lo && o < hi;
                    if (Math.Abs(d[axis]) < 1e-9f)
                    {
                        if (o < lo || o > hi)
                            exit = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d[axis], t2 = (hi - o) / d[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
