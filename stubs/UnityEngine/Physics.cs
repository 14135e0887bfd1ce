// Stand-in for the Unity engine: plain physics. Colliders are boxes around their object's position, bodies
// fall and come to rest on what is below them, and trigger messages go to both objects that overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every collider here is a box of the given size, centred on the object's position and
    /// ignoring rotation and scale; Unity's Collider has no size of its own.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal float Min(int axis) => Axis(transform.position, axis) - Axis(size, axis) / 2;

        internal float Max(int axis) => Axis(transform.position, axis) + Axis(size, axis) / 2;

        internal static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
    }

    public static class Physics
    {
        private const float gravity = 9.81f;

        private static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

        /// <summary>The nearest collider the ray meets within maxDistance; one the ray starts inside is passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = Collider.Axis(origin, i), step = Collider.Axis(d, i);
                    inside &= o > c.Min(i) && o < c.Max(i);
                    if (step == 0)
                    {
                        if (o < c.Min(i) || o > c.Max(i))
                            far = -1;
                        continue;
                    }
                    float t1 = (c.Min(i) - o) / step, t2 = (c.Max(i) - o) / step;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Bodies with gravity fall; a solid one comes to rest on top of a solid collider below it.</summary>
        internal static void Fall()
        {
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                if (body.isKinematic)
                    continue;
                if (body.useGravity)
                    body.velocity.y -= gravity * Time.deltaTime;
                Collider own = body.GetComponent<Collider>();
                float before = own?.Min(1) ?? 0;
                body.transform.position += body.velocity * Time.deltaTime;
                if (own == null || own.isTrigger)
                    continue;
                // Bodies here only land on what is under them; sideways overlap does not stop
                // them, unlike Unity's solid colliders.
                foreach (Collider floor in Colliders().Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                    if (Overlap(own, floor, 0, 2) && before >= floor.Max(1) - 1e-4f && own.Min(1) < floor.Max(1))
                    {
                        body.transform.position += new Vector3(0, floor.Max(1) - own.Min(1), 0);
                        body.velocity = Vector3.zero;
                    }
            }
        }

        private static bool Overlap(Collider a, Collider b, params int[] axes) => axes.All(k => a.Min(k) < b.Max(k) && b.Min(k) < a.Max(k));

        /// <summary>Sends OnTriggerEnter once, then OnTriggerStay each frame, while a trigger overlaps another collider.</summary>
        internal static HashSet<(Collider, Collider)> Touch(HashSet<(Collider, Collider)> before)
        {
            // Any trigger overlap counts here, with no Rigidbody needed as Unity requires, and
            // OnTriggerExit is never sent.
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> colliders = Colliders().ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b, 0, 1, 2))
                        continue;
                    now.Add((a, b));
                    string message = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    Tell(a.gameObject, message, b);
                    Tell(b.gameObject, message, a);
                }
            return now;
        }

        private static void Tell(GameObject go, string message, Collider other)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy && other.gameObject.activeInHierarchy)
                    Engine.Send(script, message, other);
        }
    }
}
