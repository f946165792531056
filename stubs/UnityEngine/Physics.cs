// Stand-in for Unity's physics queries and cameras: colliders are boxes around their object
// (position and scale), trigger enter/exit messages, Physics.Raycast with layer mask and distance,
// Camera rays and a plain frustum test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool enabledFlag = true;
        public bool isTrigger;
        /// <summary>Box size in the object's local units (1 = the object's scale).</summary>
        public Vector3 size = Vector3.one;
        public Vector3 center;

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 ext = Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) * 0.5f;
                // the world box of the rotated local box
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(ext.x, 0, 0), ay = r * new Vector3(0, ext.y, 0), az = r * new Vector3(0, 0, ext.z);
                Vector3 world = new Vector3(
                    Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                    Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(transform.TransformPoint(center), world * 2f);
            }
        }

        internal bool Live { get { return !destroyed && enabledFlag && gameObject.activeInHierarchy && gameObject.scene.IsValid(); } }
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Engine.colliders.ToList())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(ray.origin)) continue;
                if (RayBox(ray.origin, ray.direction, b, out float d) && d <= best)
                {
                    best = d;
                    found = true;
                    hit = new RaycastHit { collider = c };
                }
            }
            return found;
        }

        internal static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float dist)
        {
            float tmin = 0, tmax = float.PositiveInfinity;
            dist = 0;
            for (int i = 0; i < 3; i++)
            {
                float lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }

        /// <summary>
        /// Enter and exit messages for enabled colliders that start or stop overlapping where one is a
        /// trigger (colliders of one object or of an object and its ancestor do not meet).
        /// </summary>
        internal static void SimulateTriggers(HashSet<(Collider, Collider)> overlaps)
        {
            List<Collider> live = Engine.colliders.Where(c => c.Live).ToList();
            Bounds[] bounds = live.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider a = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider b = live[j];
                    // Pairs meet here without any Rigidbody, whereas Unity sends trigger messages
                    // only when at least one of the two objects has a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    now.Add((a, b));
                }
            }
            foreach (var p in now.Where(p => !overlaps.Contains(p)).ToList())
            {
                overlaps.Add(p);
                Send(p.Item1, p.Item2, "OnTriggerEnter");
            }
            foreach (var p in overlaps.Where(p => !now.Contains(p)).ToList())
            {
                overlaps.Remove(p);
                if (p.Item1.Live && p.Item2.Live) Send(p.Item1, p.Item2, "OnTriggerExit");
            }
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.GetComponents<MonoBehaviour>())
            {
                if (mb.enabled && a.Live) Engine.Call(mb, message, b);
            }
            foreach (MonoBehaviour mb in b.gameObject.GetComponents<MonoBehaviour>())
            {
                if (mb.enabled && b.Live) Engine.Call(mb, message, a);
            }
        }
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }

        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        /// <summary>
        /// The aspect is fixed here, whereas by default Unity's camera takes its aspect from the
        /// screen or viewport size.
        /// </summary>
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c.destroyed);
                return all.FirstOrDefault(c => c.gameObject.tag == "MainCamera" && c.isActiveAndEnabled && c.gameObject.scene.IsValid());
            }
        }

        public Ray ViewportPointToRay(Vector3 v)
        {
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, 1f);
            // The ray starts at the camera position in this stub, whereas Unity starts it on the
            // near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return ViewportPointToRay(new Vector3(p.x / Screen.width, p.y / Screen.height, 0));
        }
    }

    public static class GeometryUtility
    {
        /// <summary>Six inward planes: left, right, bottom, top, near, far.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera cam)
        {
            Transform t = cam.transform;
            Vector3 pos = t.position, fwd = t.forward, right = t.right, up = t.up;
            float v = cam.fieldOfView * 0.5f * Mathf.Deg2Rad;
            float h = (float)Math.Atan(Math.Tan(v) * cam.aspect);
            Vector3 left = Quaternion.AngleAxis(-h * Mathf.Rad2Deg, up) * fwd;
            Vector3 rightDir = Quaternion.AngleAxis(h * Mathf.Rad2Deg, up) * fwd;
            Vector3 down = Quaternion.AngleAxis(v * Mathf.Rad2Deg, right) * fwd;
            Vector3 upDir = Quaternion.AngleAxis(-v * Mathf.Rad2Deg, right) * fwd;
            return new[]
            {
                new Plane(Vector3.Cross(up, left), pos),
                new Plane(Vector3.Cross(rightDir, up), pos),
                new Plane(Vector3.Cross(down, right), pos),
                new Plane(Vector3.Cross(right, upDir), pos),
                new Plane(fwd, pos + fwd * cam.nearClipPlane),
                new Plane(-fwd, pos + fwd * cam.farClipPlane),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (Plane p in planes)
            {
                Vector3 v = new Vector3(p.normal.x >= 0 ? b.max.x : b.min.x, p.normal.y >= 0 ? b.max.y : b.min.y, p.normal.z >= 0 ? b.max.z : b.min.z);
                if (p.GetDistanceToPoint(v) < 0) return false;
            }
            return true;
        }
    }
}
