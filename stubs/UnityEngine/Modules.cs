// Stand-in for UnityEngine.SceneManagement, UnityEngine.AI, UnityEngine.Video and
// UnityEngine.Rendering: scenes load by name or build index at the end of the frame; a NavMeshAgent
// walks straight to its destination at its speed on its own floor (its height kept) unless stopped; NavMesh.Raycast is blocked by any
// solid collider between the two points; a video player takes Play and Pause and shows nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal int handle;
        internal Scene(int handle) { this.handle = handle; }
        internal static readonly Scene DontDestroy = new Scene(-1);
        public bool IsValid() { return handle != 0; }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, -1); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, -1); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoad(null, sceneBuildIndex); }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
    }

    public static class NavMesh
    {
        /// <summary>True when a solid collider (not containing either end) lies between the points.</summary>
        public static bool Raycast(Vector3 source, Vector3 target, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit();
            Vector3 d = target - source;
            float len = d.magnitude;
            if (len < 1e-5f) return false;
            foreach (Collider c in Engine.colliders.ToList())
            {
                if (!c.Live || c.isTrigger) continue;
                Bounds b = c.bounds;
                if (b.Contains(source) || b.Contains(target)) continue;
                if (Physics.RayBox(source, d / len, b, out float dist) && dist <= len)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> all = new List<NavMeshAgent>();
        public NavMeshAgent() { all.Add(this); }

        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 velocity;
        public Vector3 destination { get; set; }

        internal static void MoveAll()
        {
            all.RemoveAll(a => a.destroyed);
            foreach (NavMeshAgent a in all.ToList())
            {
                if (!a.enabled || a.isStopped || !a.gameObject.activeInHierarchy || !a.gameObject.scene.IsValid()) continue;
                Vector3 p = a.transform.position;
                Vector3 next = Vector3.MoveTowards(p, new Vector3(a.destination.x, p.y, a.destination.z), a.speed * Time.deltaTime);
                if ((next - p).sqrMagnitude > 1e-10f)
                {
                    Vector3 flat = new Vector3(next.x - p.x, 0, next.z - p.z);
                    if (flat.sqrMagnitude > 1e-10f) a.transform.rotation = Quaternion.LookRotation(flat);
                }
                a.transform.position = next;
            }
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public void Play() { }
        public void Pause() { }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsTier { Tier1, Tier2, Tier3 }
}

namespace UnityEngine
{
    public static class Graphics
    {
        public static UnityEngine.Rendering.GraphicsTier activeTier { get; set; } = UnityEngine.Rendering.GraphicsTier.Tier3;
    }
}
