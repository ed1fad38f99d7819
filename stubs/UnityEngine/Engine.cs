// Stand-in for the Unity engine's player loop: the host (tests, example) drives frames with
// Engine.Frame() / Run(n). Each frame: Start for new behaviours, FixedUpdate at a fixed step,
// Update, coroutines (null, WaitForSeconds, nested Coroutine, AsyncOperation), LateUpdate, OnGUI,
// end-of-frame coroutines, then deferred destroys. Written for this project; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly object s_NullWait = new object();
        static double s_Time, s_FixedAccumulator;
        static int s_Suspend, s_Phase;

        /// <summary>Seconds one frame lasts.</summary>
        public static float DeltaTime { get; set; } = 0.02f;
        /// <summary>Everything the app logged, as "Kind: message".</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Exceptions thrown by the app's messages and coroutines (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>When set, logs are also written to the console.</summary>
        public static bool Echo { get; set; }

        static Touch[] s_PendingTouches = new Touch[0];
        static bool s_MouseHeld, s_MouseWasHeld;
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();

        /// <summary>The screen's size in pixels.</summary>
        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>The touches the next frame sees (as Unity, the first one also drives the mouse).</summary>
        public static void SetTouches(params Touch[] touches) => s_PendingTouches = (Touch[])touches.Clone();

        /// <summary>The mouse from the next frame on: where it is and whether button 0 is held.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            Input.s_MousePosition = position;
            s_MouseHeld = held;
        }

        /// <summary>A click of the next frame's OnGUI, in GUI space (origin top-left).</summary>
        public static void ClickGUI(Vector2 point) => GUI.Click(point);

        /// <summary>The builder of an engine scene: it makes the scene's objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action builder) => UnityEngine.SceneManagement.SceneManager.Register(name, builder);

        /// <summary>Loads a scene at once, as the player does with its first scene.</summary>
        public static void LoadScene(string name) => UnityEngine.SceneManagement.SceneManager.LoadNow(name);

        /// <summary>A key pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) => s_PendingKeys.Add(key);

        static void BeginInput()
        {
            Input.s_Touches = s_PendingTouches;
            Input.s_KeysDown.UnionWith(s_PendingKeys);
            if (s_PendingTouches.Length > 0)
            {
                Touch t = s_PendingTouches[0];
                Input.s_MousePosition = t.position;
                Input.s_MouseDown = t.phase == TouchPhase.Began;
                Input.s_MouseUp = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
                Input.s_MouseHeld = !Input.s_MouseUp;
            }
            else
            {
                Input.s_MouseDown = s_MouseHeld && !s_MouseWasHeld;
                Input.s_MouseUp = !s_MouseHeld && s_MouseWasHeld;
                Input.s_MouseHeld = s_MouseHeld;
            }
            s_MouseWasHeld = Input.s_MouseHeld;
        }

        static void EndInput()
        {
            s_PendingTouches = Input.s_Touches = new Touch[0];
            s_PendingKeys.Clear();
            Input.s_KeysDown.Clear();
            GUI.EndFrame();
            Input.s_MouseDown = Input.s_MouseUp = false;
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            float dt = DeltaTime;
            Time.frameCount++;
            s_Time += dt;
            Time.time = (float)s_Time;
            Time.deltaTime = dt;
            RunStarts();
            s_FixedAccumulator += dt;
            // Fixed steps run for as long as the accumulator allows, with no cap per frame; Unity
            // limits how many fixed steps one frame may catch up through Time.maximumDeltaTime.
            // For example, if the fixed step is 0.02 and DeltaTime is set to 0.1, one frame here
            // runs five FixedUpdate and Physics.Step rounds.
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = dt;
            BeginInput();
            Broadcast("Update");
            ResumeCoroutines(false);
            Broadcast("LateUpdate");
            Camera.RenderAll();
            // OnGUI is sent once per frame here, unlike Unity, which calls it at least twice per
            // frame (a layout and a repaint event) and again for each input event.
            Broadcast("OnGUI");
            ResumeCoroutines(true);
            ProcessDestroys();
            UnityEngine.SceneManagement.SceneManager.EndFrame();
            EndInput();
        }

        /// <summary>Forgets every object and all time, between tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Time = s_FixedAccumulator = 0;
            s_Suspend = 0;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            DeltaTime = 0.02f;
            Logs.Clear();
            Errors.Clear();
            Random.Seed(0);
            Physics.Reset();
            EndInput();
            SetMouse(Vector3.zero, false);
            s_MouseWasHeld = false;
            SetScreen(1080, 1920);
            UnityEngine.SceneManagement.SceneManager.Reset();
            AndroidJavaObject.Reset();
            Shader.s_GlobalTextures.Clear();
            RenderTexture.active = null;
            Application.quitRequested = false;
            ARDevice.Reset();
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset to instantiate.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.m_IsAsset = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children) MakeAsset(child.gameObject);
            return go;
        }

        /// <summary>Sends a message (e.g. OnApplicationPause) to every active behaviour.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (b.m_EnabledState && !b.m_Destroyed) Call(b, message, args);
        }

        internal static void Log(string kind, object message)
        {
            string line = kind + ": " + message;
            Logs.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void ReportError(Exception e)
        {
            Errors.Add(e);
            Log("Exception", e);
        }

        internal static IEnumerable<GameObject> Objects => s_Objects.Where(o => !o.m_Destroyed);

        internal static void Register(GameObject go) => s_Objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (!(c is Behaviour b) || c.gameObject.m_IsAsset) return;
            s_Behaviours.Add(b);
            RefreshBehaviour(b);
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (s_Suspend > 0 || go.m_IsAsset) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is Behaviour b) RefreshBehaviour(b);
            foreach (Transform child in go.transform.m_Children.ToArray()) RefreshActivation(child.gameObject);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (s_Suspend > 0 || b.m_Destroyed || b.gameObject.m_IsAsset) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
                if (b.m_Destroyed) return;
                active = b.gameObject.activeInHierarchy;
            }
            bool on = active && b.m_Enabled;
            if (on && !b.m_EnabledState)
            {
                b.m_EnabledState = true;
                Call(b, "OnEnable");
            }
            else if (!on && b.m_EnabledState)
            {
                b.m_EnabledState = false;
                Call(b, "OnDisable");
            }
            // Deactivating the object stops its coroutines; disabling the behaviour does not.
            if (!active && b is MonoBehaviour mb) StopCoroutines(mb);
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static object Call(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(b, args.Length == 0 ? null : args);
                if (result is IEnumerator routine && b is MonoBehaviour mb && message == "Start") StartCoroutine(mb, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                ReportError(e.InnerException);
                return null;
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                var pending = s_Behaviours.Where(b => b.m_EnabledState && !b.m_Started && !b.m_Destroyed).ToArray();
                if (pending.Length == 0) return;
                foreach (Behaviour b in pending)
                {
                    if (b.m_Started || b.m_Destroyed || !b.m_EnabledState) continue;
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (b.m_EnabledState && b.m_Started && !b.m_Destroyed) Call(b, message);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Error", "Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Routines.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.m_Owner == (Object)owner) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Routines.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    ReportError(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Routines.Pop();
                    if (co.m_Routines.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Routines.Push(nested);
                    continue;
                }
                co.m_Wait = y ?? s_NullWait;
                co.m_YieldFrame = Time.frameCount;
                co.m_YieldPhase = s_Phase;
                if (y is WaitForSeconds w) co.m_ResumeAt = s_Time + w.m_Seconds;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            int phase = ++s_Phase;
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_YieldPhase >= phase) continue;
                if (co.m_Owner == null) { Finish(co); continue; }
                bool ready;
                object w = co.m_Wait;
                if (endOfFrame) ready = w is WaitForEndOfFrame;
                else if (w is WaitForEndOfFrame) ready = false;
                else if (w is Coroutine c) ready = c.m_Done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else if (w is WaitForSeconds) ready = co.m_YieldFrame < Time.frameCount && s_Time >= co.m_ResumeAt - 1e-6;
                else ready = co.m_YieldFrame < Time.frameCount;
                if (ready) Step(co);
            }
        }

        // ---- destroying ----

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (!immediate)
            {
                if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Transform)
                Log("Error", "Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.m_EnabledState)
                {
                    b.m_EnabledState = false;
                    Call(b, "OnDisable");
                }
                if (b.m_Awoken) Call(b, "OnDestroy");
                if (b is MonoBehaviour mb) StopCoroutines(mb);
                s_Behaviours.Remove(b);
            }
            c.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (!(c is Transform)) DestroyComponent(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            go.transform.m_Destroyed = true;
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object obj = s_PendingDestroy[0];
                s_PendingDestroy.RemoveAt(0);
                Destroy(obj, true);
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        // ---- finding ----

        internal static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Objects.Where(o => o.transform.parent is null && o.name == parts[0]))
                {
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined simply matches nothing here and gives an empty result, unlike
        /// Unity, where looking up an undefined tag throws.
        /// </summary>
        internal static IEnumerable<GameObject> FindWithTag(string tag) =>
            Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        // ---- instantiating ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            s_Suspend++;
            try
            {
                clone = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { s_Suspend--; }
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent is null)
            {
                t.m_LocalPosition = source.transform.position;
                t.m_LocalRotation = source.transform.rotation;
            }
            RefreshActivation(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            go.m_ActiveSelf = source.m_ActiveSelf;
            if (source.transform.GetType() != typeof(Transform))
                go.ReplaceTransform((Transform)Activator.CreateInstance(source.transform.GetType(), true));
            go.transform.CopyLocalFrom(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.Attach(copy);
                ComponentAdded(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children.ToArray())
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        // Copies what Unity serializes: public and [SerializeField] fields of the app's types, and
        // every field of the stand-in's own components.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!own && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    if (!own && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Events.UnityEventBase e) return e.CloneFor(x => (Object)Remap(x, map));
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain class or a Dictionary, is handed
            // to the clone as the very same instance, so original and clone share it. Unity's
            // Instantiate instead deep-copies fields of serializable classes, and leaves fields of
            // types it cannot serialize at whatever the new component's own initializers give.
            return value;
        }
    }
}
