// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: UI controls keep
// their values; Toggle.isOn, Slider.value and Dropdown.value fire onValueChanged only when the
// value changes; Dropdown.value is clamped to its options; texts set are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> c in calls.ToList()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }

        /// <summary>
        /// The object is ignored here; Unity records it as the selection and sends deselect and
        /// select events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { }

        /// <summary>The objects with a collider under the pointer, seen through the main camera, nearest first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            // Unity asks the scene's raycaster modules, so UI graphics can be hit there; here only
            // live colliders can be hit.
            foreach (Collider c in Engine.colliders.Where(c => c.Live))
            {
                if (Physics.RayBox(ray.origin, ray.direction, c.bounds, out float d) && !c.bounds.Contains(ray.origin))
                {
                    raycastResults.Add(new RaycastResult { gameObject = c.gameObject, distance = d });
                }
            }
            raycastResults.Sort((a, b) => a.distance.CompareTo(b.distance));
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        Color col = Color.white;
        public virtual Color color { get { return col; } set { col = value; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string value = "";
        public string text
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                if (!string.IsNullOrEmpty(value)) Engine.Print("[text] " + name + ": " + value);
            }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        float v;
        public float value
        {
            get { return v; }
            set
            {
                float n = Mathf.Clamp(value, minValue, maxValue);
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(n);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int v;

        public int value
        {
            get { return v; }
            set
            {
                int n = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(n);
            }
        }

        /// <summary>
        /// Empty here; Unity updates the caption text and image to show the current option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}
