// Stand-in for Unity's UI (UnityEngine, UnityEngine.UI, .Events, .EventSystems): rect transforms,
// canvases and the widgets the app finds and sets. They draw nothing; events are invoked by the
// code or by the host (Button.onClick.Invoke(), Toggle.isOn). Written for this project; not the
// engine's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    // With the anchors at the parent's centre, as the app's views use them, the anchored position
    // is the local position's x and y.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            if (other is RectTransform r) sizeDelta = r.sizeDelta;
        }

        public delegate void ReapplyDrivenProperties(RectTransform driven);
    }

    public sealed class Canvas : Behaviour
    {
        public float planeDistance { get; set; } = 100f;
        /// <summary>
        /// Does nothing here, while Unity's ForceUpdateCanvases brings the layout and geometry of
        /// every canvas up to date at once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
        public delegate void WillRenderCanvases();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Listeners set up in the editor: a target object and the name of its method.
        readonly List<(Object target, string method)> m_Persistent = new List<(Object, string)>();

        public void AddPersistentListener(Object target, string methodName) => m_Persistent.Add((target, methodName));

        public abstract void RemoveAllListeners();

        // A copy for an instantiated object: the persistent listeners, aimed at the copy's objects.
        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach ((Object target, string method) in m_Persistent) copy.m_Persistent.Add((remap(target), method));
            return copy;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach ((Object target, string method) in m_Persistent.ToArray())
            {
                if (target == null) continue;
                MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    args.Select(a => a.GetType()).ToArray(), null) ?? target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public override void RemoveAllListeners() => m_Calls.Clear();

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in m_Calls.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public override void RemoveAllListeners() => m_Calls.Clear();

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public override Texture mainTexture => sprite?.texture;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;

        public void SetNativeSize()
        {
            if (texture != null && rectTransform != null)
                rectTransform.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                m_Group?.m_Toggles.Remove(this);
                m_Group = value;
                m_Group?.m_Toggles.Add(this);
                if (m_IsOn) m_Group?.NotifyOn(this);
            }
        }

        // Turning a grouped toggle on turns the others in its group off.
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.m_Toggles.All(t => t == this || !t.m_IsOn)) return;
                m_IsOn = value;
                if (value) m_Group?.NotifyOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }

        internal void NotifyOn(Toggle on)
        {
            foreach (Toggle t in m_Toggles.ToArray())
                if (t != on && t.isOn)
                {
                    bool allow = allowSwitchOff;
                    allowSwitchOff = true;
                    t.isOn = false;
                    allowSwitchOff = allow;
                }
        }

    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    // Hit-tests the UI for a pointer: a Graphic is under it when its rect, placed with the
    // canvas's origin at the screen's centre, holds the pointer.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this) current = null;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 point;
            if (pointerId < 0) point = Input.mousePosition;
            else
            {
                Touch[] touches = Input.touches.Where(t => t.fingerId == pointerId).ToArray();
                if (touches.Length == 0) return false;
                point = touches[0].position;
            }
            Vector2 local = point - new Vector2(Screen.width / 2f, Screen.height / 2f);
            foreach (UI.Graphic g in FindObjectsOfType(typeof(UI.Graphic)))
            {
                RectTransform rt = g.rectTransform;
                if (!g.isActiveAndEnabled || !g.raycastTarget || rt == null) continue;
                Vector3 p = rt.position, s = rt.lossyScale;
                var rect = new Rect(p.x - rt.sizeDelta.x * s.x / 2, p.y - rt.sizeDelta.y * s.y / 2, rt.sizeDelta.x * s.x, rt.sizeDelta.y * s.y);
                if (rect.Contains(local)) return true;
            }
            return false;
        }
    }
}
