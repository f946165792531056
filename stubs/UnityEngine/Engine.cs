// Stand-in for the Unity player loop, for a host program: it registers scenes built in code,
// runs frames (Awake/OnEnable, Start, FixedUpdate, triggers, Update, coroutines, Invoke, LateUpdate,
// OnGUI, deferred Destroy, scene loads) and prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class SceneEntry { public string name; public int index; public Action build; }
        class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float rate; }

        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> delayed = new List<KeyValuePair<float, Object>>();
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static SceneEntry pendingScene;
        static int sceneHandles = 1;
        static bool loading, prefabMode;
        static float fixedAccumulator;

        internal static Scene activeScene;
        internal static readonly List<Collider> colliders = new List<Collider>();

        /// <summary>Where every line the game shows goes; the host prints it, tests may collect it.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions thrown by game code during messages and coroutines (Unity logs and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Raised once a frame after coroutines (tweens advance here).</summary>
        public static event Action Frame;
        public static bool QuitRequested { get; internal set; }

        public static void Print(string line) { Output?.Invoke(line); }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new SceneEntry { name = name, index = buildIndex, build = build });
        }

        /// <summary>Removes every object, coroutine and pending action, keeping the registered scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); delayed.Clear();
            overlaps.Clear(); colliders.Clear(); pendingOps.Clear(); Errors.Clear();
            pendingScene = null; QuitRequested = false; loading = prefabMode = false; fixedAccumulator = 0;
            activeScene = default(Scene);
            Time.Reset();
            Input.Reset();
            Frame = null;
        }

        /// <summary>Loads the scene at once (the way the player opens the first scene).</summary>
        public static void Start(string sceneName) { LoadNow(Find(sceneName, -1)); }

        /// <summary>Builds a prefab: objects created inside are in no scene and get no messages.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = prefabMode;
            prefabMode = true;
            try { return build(); }
            finally { prefabMode = was; }
        }

        /// <summary>Every object of the loaded scenes (and those kept across loads), prefabs left out.</summary>
        public static List<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && g.scene.IsValid()).ToList(); }

        static SceneEntry Find(string name, int index)
        {
            SceneEntry e = scenes.FirstOrDefault(s => name != null ? s.name == name : s.index == index);
            if (e == null) throw new ArgumentException("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
            return e;
        }

        internal static AsyncOperation RequestLoad(string name, int index)
        {
            pendingScene = Find(name, index);
            var op = new AsyncOperation();
            pendingOps.Add(op);
            return op;
        }

        static void LoadNow(SceneEntry e)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.scene.IsValid() && g.scene != Scene.DontDestroy).ToList())
            {
                DestroyNow(go);
            }
            overlaps.Clear();
            activeScene = new Scene(sceneHandles++);
            Print("[scene] " + e.name);
            int first = objects.Count;
            loading = true;
            try { e.build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
            {
                if (go.scene == activeScene && go.activeInHierarchy) AwakeObject(go);
            }
            foreach (AsyncOperation op in pendingOps) op.isDone = true;
            pendingOps.Clear();
        }

        internal static Scene PlaceNewObject(GameObject go)
        {
            objects.Add(go);
            return prefabMode ? default(Scene) : activeScene;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider col) colliders.Add(col);
            GameObject go = c.gameObject;
            if (loading || prefabMode || !go.scene.IsValid() || !go.activeInHierarchy) return;
            AwakeComponent(c);
        }

        static void AwakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToList()) AwakeComponent(c);
        }

        static void AwakeComponent(Component c)
        {
            if (c.destroyed || c.awoken) return;
            c.awoken = true;
            if (!(c is MonoBehaviour mb)) return;
            mb.waking = true;
            Call(mb, "Awake");
            mb.waking = false;
            if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (loading || prefabMode || !go.scene.IsValid()) return;
            foreach (GameObject g in ActiveSubtree(go.transform))
            {
                foreach (Component c in g.components.ToList())
                {
                    if (nowActive)
                    {
                        if (!c.awoken) AwakeComponent(c);
                        else if (c is MonoBehaviour mb && mb.enabledFlag) Call(mb, "OnEnable");
                    }
                    else if (c is MonoBehaviour mb && c.awoken)
                    {
                        if (mb.enabledFlag) Call(mb, "OnDisable");
                        StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        static IEnumerable<GameObject> ActiveSubtree(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform c in t.children.ToList())
            {
                if (!c.gameObject.activeSelf) continue;
                foreach (GameObject g in ActiveSubtree(c)) yield return g;
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (loading || !(b is MonoBehaviour mb) || !b.awoken || !b.gameObject.activeInHierarchy) return;
            Call(mb, value ? "OnEnable" : "OnDisable");
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            var key = (t, name, argc);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name, as Unity does; exceptions are logged, not thrown.</summary>
        public static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, args.Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Fail(ex.InnerException); }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasArg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (hasArg) Call(mb, name, value); else Call(mb, name);
            }
        }

        /// <summary>Logs an exception of game code and goes on, as Unity does.</summary>
        public static void Fail(Exception e)
        {
            Errors.Add(e);
            Print("[error] " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
        }

        static void Broadcast(string name, Func<MonoBehaviour, bool> filter = null)
        {
            var targets = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.scene.IsValid() || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.enabledFlag && mb.awoken && (name == "Start" ? !mb.started : FindMethod(mb.GetType(), name, 0) != null))
                    {
                        targets.Add(mb);
                    }
                }
            }
            foreach (MonoBehaviour mb in targets)
            {
                if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy && (filter == null || filter(mb))) Call(mb, name);
            }
        }

        /// <summary>Sends a message to every active behaviour (e.g. OnApplicationFocus).</summary>
        public static void BroadcastAll(string name, object arg)
        {
            foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy)) SendMessage(go, name, arg, true);
        }

        // ---- the frame ----

        /// <summary>Runs one frame of dt seconds (real time; scaled by Time.timeScale for the game).</summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.BeginFrame(dt);
            Broadcast("Start", mb => mb.started = true);

            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Catches up every fixed step owed, with no cap; Unity limits the fixed steps of one
            // frame through Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate", mb => mb.started);
                Physics.SimulateTriggers(overlaps);
            }
            Time.deltaTime = frameDelta;

            Broadcast("Update", mb => mb.started);
            AI.NavMeshAgent.MoveAll();
            RunCoroutines();
            RunInvokes();
            Frame?.Invoke();
            Broadcast("LateUpdate", mb => mb.started);
            DeliverKeyEvents();
            // OnGUI gets one Repaint event per frame, after a KeyDown event for each newly pressed
            // key; Unity also sends a Layout event before each event, and more event types.
            Event.current = new Event { type = EventType.Repaint, shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) };
            Broadcast("OnGUI");
            FlushDestroy();
            Input.EndFrame();
            if (pendingScene != null)
            {
                SceneEntry e = pendingScene;
                pendingScene = null;
                LoadNow(e);
            }
        }

        /// <summary>Runs frames until the given seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames && !QuitRequested; i++) Step(dt);
        }

        static void DeliverKeyEvents()
        {
            foreach (KeyCode k in Input.PressedThisFrame())
            {
                Event.current = new Event
                {
                    type = EventType.KeyDown, keyCode = k,
                    shift = k == KeyCode.LeftShift || k == KeyCode.RightShift || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)
                };
                Broadcast("OnGUI");
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            if (routine == null) return co;
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Print("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); Finish(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = cur;
                co.yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waiting;
            if (co.yieldFrame >= Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                MonoBehaviour o = co.owner;
                if (o.destroyed || !o.gameObject.activeInHierarchy) { Finish(co); continue; }
                bool ready;
                try { ready = Ready(co); }
                catch (Exception e) { Fail(e); Finish(co); continue; }
                if (ready) Advance(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToList())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                // A repeat rate of zero or less runs once here, as Invoke does; Unity's
                // InvokeRepeating rejects such a rate.
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t > 0) delayed.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void FlushDestroy()
        {
            foreach (var d in delayed.Where(d => Time.time >= d.Key).ToList())
            {
                delayed.Remove(d);
                toDestroy.Add(d.Value);
            }
            List<Object> list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (Object o in list) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, wasActive && t.gameObject.activeInHierarchy);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity logs an error and doesn't
                // destroy it either.
                if (c is Transform) return;
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabledFlag) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(i => i.owner == (object)mb);
            }
            c.destroyed = true;
            if (c is Collider col) colliders.Remove(col);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            bool was = loading;
            loading = true;
            GameObject clone;
            try
            {
                clone = CloneTree(src.transform, map);
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                }
                clone.name = src.name + "(Clone)";
                Scene target = parent != null ? parent.gameObject.scene : activeScene;
                foreach (Transform t in clone.transform.SelfAndDescendants()) t.gameObject.sceneRef = target;
                if (parent != null) clone.transform.SetParent(parent, false);
                if (pos.HasValue) clone.transform.position = pos.Value;
                if (rot.HasValue) clone.transform.rotation = rot.Value;
            }
            finally { loading = was; }
            if (!loading && !prefabMode && clone.activeInHierarchy)
            {
                foreach (Transform t in clone.transform.SelfAndDescendants().ToList())
                {
                    if (t.gameObject.activeInHierarchy) AwakeObject(t.gameObject);
                }
            }
            return original is Component oc ? map[oc] : clone;
        }

        static GameObject CloneTree(Transform src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.gameObject.tag;
            go.layer = src.gameObject.layer;
            go.activeSelfFlag = src.gameObject.activeSelf;
            go.transform.localPosition = src.localPosition;
            go.transform.localRotation = src.localRotation;
            go.transform.localScale = src.localScale;
            map[src.gameObject] = go;
            map[src] = go.transform;
            foreach (Component c in src.gameObject.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = go.AddComponentInternal(c.GetType());
                if (n is Collider col) colliders.Add(col);
                map[c] = n;
            }
            foreach (Transform child in src.children)
            {
                GameObject cg = CloneTree(child, map);
                cg.transform.AttachRaw(go.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour bf) ((Behaviour)to).enabledFlag = bf.enabledFlag;
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Any other class value, a dictionary included, is shared by reference with the original.
        /// Unity's Instantiate gives a clone fresh copies of serializable class fields and leaves
        /// unserialized fields at their initializers.
        /// </summary>
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return v;
        }
    }
}
