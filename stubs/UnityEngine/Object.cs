// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and the coroutine types, driven by UnityEngine.StandIn.Engine.
// Only the members the app calls. Written for this project; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public class Object
    {
        static int s_NextId;
        readonly int m_InstanceId = --s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => m_InstanceId;

        static bool IsNull(Object o) => o is null || o.m_Destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => m_InstanceId;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        // Copies of assets that are not GameObjects or components (materials, textures...).
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            typeof(Object).GetField(nameof(m_InstanceId), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(copy, --s_NextId);
            return copy;
        }

        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null, null);
        public static Object Instantiate(Object original, Transform parent) => Engine.Instantiate(original, null, null, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Instantiate(original, null, null, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Engine.Instantiate(original, position, rotation, parent);

        public static void Destroy(Object obj) => Engine.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

        public static Object FindObjectOfType(Type type) => Engine.FindObjectsOfType(type).FirstOrDefault();
        // The array's own type is type[], so `as T[]` works on it, as in Unity.
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = Engine.FindObjectsOfType(type).ToArray();
            var typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // Assets (loaded prefabs) live outside the scene: no messages, not found by Find.
        internal bool m_IsAsset;
        internal bool m_KeepOnLoad;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset, Transform transform = null)
        {
            this.name = name;
            m_IsAsset = asset;
            this.transform = transform ?? new Transform();
            Attach(this.transform);
            if (!asset) Engine.Register(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored as the layer in this stub, while Unity accepts only layers 0 to 31 and
        /// reports an error for other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy =>
            m_ActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshActivation(this);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        // A UI object's Transform is a RectTransform, which replaces the plain one.
        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.CopyLocalFrom(old);
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform c in old.m_Children) c.m_Parent = t;
            old.m_Children.Clear();
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            t.m_Parent = old.m_Parent;
            m_Components[m_Components.IndexOf(old)] = t;
            t.m_GameObject = this;
            transform = t;
            old.m_Destroyed = true;
        }

        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
        // By the component class's own name, as Unity matches it.
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && c.GetType().Name == type);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transform.GetType() != type) ReplaceTransform((Transform)Activator.CreateInstance(type, true));
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        /// <summary>
        /// Every primitive type gets a cube mesh and a BoxCollider in this stub, unlike Unity,
        /// which gives each type its own mesh and a matching collider (SphereCollider for a sphere,
        /// CapsuleCollider for a capsule, MeshCollider for a plane or quad).
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = Mesh.Cube();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }

        public static GameObject Find(string name) => Engine.Find(name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.FindWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_EnabledState;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.RefreshBehaviour(this);
            }
        }

        public bool isActiveAndEnabled => m_EnabledState;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform() { }

        internal virtual void CopyLocalFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = Quaternion.Normalize(value); }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition);
            set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale
        {
            get => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return m_Parent is null ? local : m_Parent.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 TransformPoint(Vector3 position) => localToWorldMatrix.MultiplyPoint3x4(position);
        public Vector3 InverseTransformPoint(Vector3 position) => worldToLocalMatrix.MultiplyPoint3x4(position);

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public Transform root => m_Parent is null ? this : m_Parent.root;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent is null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshActivation(gameObject);
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        // A name, or a path of names separated by '/', below this transform.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.m_Children.FirstOrDefault(c => c.gameObject.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Routines = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_ResumeAt;
        internal int m_YieldFrame, m_YieldPhase;
        internal bool m_Done;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is 0 until the operation is done and then jumps to 1 in this stub, unlike
        /// Unity, which reports intermediate values while loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This always equals time here because the stub has no time scale, whereas in Unity
        /// unscaledTime ignores Time.timeScale and differs from time whenever the scale is not 1.
        /// </summary>
        public static float unscaledTime => time;
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("Log", message);
        public static void LogError(object message) => Engine.Log("Error", message);
        /// <summary>
        /// Both debug drawing calls do nothing in this stub, whereas Unity draws the line or ray in
        /// the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
