// Stand-in for Unity's physics: rigidbodies under gravity, sphere and box colliders, contact messages, bounce.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center;
    }
    public class SphereCollider : Collider { public float radius = 0.5f; }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Collision { }

    public struct RaycastHit { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<long> contacts = new HashSet<long>();
        const float Skin = 0.01f, Bounce = 0.5f, Friction = 0.9f;

        internal static void Step(float dt)
        {
            var cols = new List<Collider>();
            var bodies = new List<Rigidbody>();
            foreach (var g in Host.all)
                if (g.activeInHierarchy)
                    foreach (var c in g.comps)
                    {
                        if (c is Collider k && k.enabled) cols.Add(k);
                        // Kinematic bodies are left out of the step, so they neither move nor
                        // raise contacts, whereas in Unity a kinematic rigidbody entering a static
                        // trigger still gets OnTriggerEnter.
                        if (c is Rigidbody r && !r.isKinematic) bodies.Add(r);
                    }
            var now = new HashSet<long>();
            var sends = new List<(GameObject to, Collider other, Collider self)>();
            foreach (var b in bodies)
            {
                if (b.useGravity) b.velocity += gravity * dt;
                b.transform.position += b.velocity * dt;
                foreach (var bc in cols)
                {
                    if (bc.gameObject != b.gameObject) continue;
                    foreach (var oc in cols)
                    {
                        if (oc.gameObject == b.gameObject) continue;
                        float d = Overlap(bc, oc, out Vector3 n);
                        long key = bc.id < oc.id ? (long)bc.id << 32 | (uint)oc.id : (long)oc.id << 32 | (uint)bc.id;
                        bool had = contacts.Contains(key);
                        if (!(d > 0 || had && d > -Skin) || !now.Add(key)) continue;
                        if (!had) { sends.Add((b.gameObject, oc, bc)); sends.Add((oc.gameObject, bc, oc)); }
                        if (d > 0 && !bc.isTrigger && !oc.isTrigger)
                        {
                            b.transform.position += n * d;
                            float vn = Vector3.Dot(b.velocity, n);
                            if (vn < 0) b.velocity = (b.velocity - n * vn) * Friction - n * vn * Bounce;
                        }
                    }
                }
            }
            contacts = now;
            // Only enter messages are sent, and a collision passes an empty Collision, whereas
            // Unity also sends Stay and Exit messages and fills Collision with contact data.
            foreach (var s in sends)
            {
                bool trigger = s.other.isTrigger || s.self.isTrigger;
                if (trigger) s.to.SendMessage("OnTriggerEnter", s.other);
                else s.to.SendMessage("OnCollisionEnter", new Collision());
            }
        }

        static void Shape(Collider c, out Vector3 p, out Vector3 h, out float r)
        {
            var t = c.transform;
            p = t.TransformPoint(c.center);
            var s = t.lossyScale;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            if (c is SphereCollider sc) { r = sc.radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); h = Vector3.one * r; }
            else { r = -1; h = Vector3.Scale(s, ((BoxCollider)c).size) * 0.5f; }
        }

        // Penetration depth of a into b (negative: apart) and the normal pushing a out of b.
        static float Overlap(Collider a, Collider b, out Vector3 n)
        {
            Shape(a, out Vector3 pa, out Vector3 ha, out float ra);
            Shape(b, out Vector3 pb, out Vector3 hb, out float rb);
            if (ra >= 0 && rb >= 0)
            {
                var d = pa - pb;
                n = d.sqrMagnitude > 0 ? d.normalized : Vector3.up;
                return ra + rb - d.magnitude;
            }
            if (ra >= 0) return SphereBox(pa, ra, pb, hb, out n);
            if (rb >= 0) { float p = SphereBox(pb, rb, pa, ha, out n); n = -n; return p; }
            return Boxes(pa, ha, pb, hb, out n);
        }

        // Least overlap of two boxes (centre, half size) over the three axes, and that axis pointing from b to a.
        static float Boxes(Vector3 pa, Vector3 ha, Vector3 pb, Vector3 hb, out Vector3 n)
        {
            float best = float.MaxValue;
            n = Vector3.up;
            for (int i = 0; i < 3; i++)
            {
                float o = Get(ha, i) + Get(hb, i) - Mathf.Abs(Get(pa, i) - Get(pb, i));
                if (o < best) { best = o; n = Axis(i, Get(pa, i) >= Get(pb, i) ? 1 : -1); }
            }
            return best;
        }

        static float SphereBox(Vector3 c, float r, Vector3 p, Vector3 h, out Vector3 n)
        {
            var q = new Vector3(Mathf.Clamp(c.x, p.x - h.x, p.x + h.x), Mathf.Clamp(c.y, p.y - h.y, p.y + h.y), Mathf.Clamp(c.z, p.z - h.z, p.z + h.z));
            var d = c - q;
            if (d.sqrMagnitude > 0) { n = d.normalized; return r - d.magnitude; }
            return r + Boxes(c, Vector3.zero, p, h, out n);
        }

        static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
        static Vector3 Axis(int i, float s) => new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0);
    }
}
