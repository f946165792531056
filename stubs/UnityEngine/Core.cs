// Stand-in for Unity's object model: Object (destroyed objects compare equal to null),
// GameObject, Component, Behaviour, MonoBehaviour (coroutines, Invoke, messages by name).
// The engine loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        /// <summary>
        /// For an object under a parent, its root and all of that root's descendants are kept here;
        /// Unity keeps only root objects and, for others, warns and does nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.MarkDontDestroy();
        }

        /// <summary>
        /// Only a GameObject or a Component can be cloned here, and anything else throws; Unity
        /// also instantiates other Objects such as materials.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Instantiate(original, parent, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal Scene sceneRef;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            sceneRef = Engine.PlaceNewObject(this);
            AddComponentInternal(typeof(Transform));
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Scene scene { get { return sceneRef; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag) return false;
                }
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = AddComponentInternal(t);
            Engine.ComponentAdded(c);
            return c;
        }
        internal Component AddComponentInternal(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

        /// <summary>
        /// A tag that no object has gives null here, and an undefined tag is not checked; Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal void MarkDontDestroy()
        {
            foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.sceneRef = Scene.DontDestroy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } }
        public bool CompareTag(string t) { return owner.tag == t; }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool waking;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this, value);
            }
        }
        /// <summary>False during Awake, as in Unity: it turns true when OnEnable is due.</summary>
        public bool isActiveAndEnabled { get { return enabledFlag && !waking && !destroyed && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) throw new ArgumentException("Coroutine '" + methodName + "' couldn't be started");
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
