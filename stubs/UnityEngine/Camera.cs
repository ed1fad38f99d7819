// Stand-in for Unity's cameras, screen, input and the scene components the app sets (lights,
// animators, particle systems, meshes): cameras project with their field of view and the screen
// size; input is what the host injects through Engine. Written for this project; not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's cameras, screen, input and a few scene components with plain state that the
    /// host reads or writes through internal members. Cameras are found through Engine.Objects.
    /// They project points using their transform, their field of view and the Screen size.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        readonly List<(Rendering.CameraEvent, Rendering.CommandBuffer)> m_Buffers = new List<(Rendering.CameraEvent, Rendering.CommandBuffer)>();

        public void AddCommandBuffer(Rendering.CameraEvent evt, Rendering.CommandBuffer buffer) => m_Buffers.Add((evt, buffer));
        public void RemoveCommandBuffer(Rendering.CameraEvent evt, Rendering.CommandBuffer buffer) => m_Buffers.Remove((evt, buffer));
        public Rendering.CommandBuffer[] GetCommandBuffers(Rendering.CameraEvent evt) =>
            m_Buffers.Where(b => b.Item1 == evt).Select(b => b.Item2).ToArray();

        // Draws nothing: the target is filled with the background colour, then the command buffers run.
        public void Render()
        {
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Call(mb, "OnPreRender");
            targetTexture?.Fill(backgroundColor);
            foreach ((Rendering.CameraEvent _, Rendering.CommandBuffer buffer) in m_Buffers) buffer.Execute(targetTexture);
        }

        public delegate void CameraCallback(Camera cam);

        /// <summary>
        /// This is always the screen size, even when a targetTexture is set; Unity uses the target
        /// texture's size in that case.
        /// </summary>
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => pixelWidth / (float)pixelHeight;

        public static Camera main =>
            allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");
        public static Camera[] allCameras =>
            Engine.Objects.SelectMany(o => o.GetComponents<Camera>()).Where(c => c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        // Camera space: x right, y up, z along the view (distance in front of the camera).
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = local.z * TanHalf, w = h * aspect;
            return new Vector3(0.5f + 0.5f * local.x / w, 0.5f + 0.5f * local.y / h, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = position.z * TanHalf, w = h * aspect;
            var local = new Vector3((position.x - 0.5f) * 2 * w, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

        // The ray starts on the near plane and points away from the camera.
        public Ray ViewportPointToRay(Vector3 pos)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(origin, origin - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 pos) =>
            ViewportPointToRay(new Vector3(pos.x / pixelWidth, pos.y / pixelHeight, 0));

        // Rendering draws nothing; the app's OnPreRender still runs for each enabled camera.
        internal static void RenderAll()
        {
            foreach (Camera cam in allCameras) cam.Render();
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];
        internal static Vector3 s_MousePosition;
        internal static bool s_MouseDown, s_MouseUp, s_MouseHeld;
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];
        public static Vector3 mousePosition => s_MousePosition;
        /// <summary>
        /// Only button 0 can report a press, whereas Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;
        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        // The state it was last told to play, for the host to read; nothing is drawn.
        public string playedState { get; private set; }

        public void Play(string stateName) => playedState = stateName;
    }

    public sealed class ParticleSystem : Component
    {
        internal float m_RateOverTime = 10f;

        // A handle onto this system's emission, as in Unity: setting a copy's rate reaches the system.
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public MinMaxCurve rateOverTime
            {
                get => new MinMaxCurve(m_System.m_RateOverTime);
                set => m_System.m_RateOverTime = value.constant;
            }
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public enum PrimitiveType { Cube = 3 }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        readonly Dictionary<int, (int[], MeshTopology)> m_Indices = new Dictionary<int, (int[], MeshTopology)>();

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])value.Clone(); }
        public Bounds bounds { get; private set; }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Indices.Clear();
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => m_Indices[submesh] = ((int[])indices.Clone(), topology);

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }

        internal static Mesh Cube()
        {
            var mesh = new Mesh { name = "Cube" };
            var v = new List<Vector3>();
            // This gives the eight corners of a unit cube and no indices, unlike the mesh of
            // Unity's cube primitive, which has 24 vertices and its triangles.
            for (int i = 0; i < 8; i++) v.Add(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
            mesh.vertices = v.ToArray();
            mesh.RecalculateBounds();
            return mesh;
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// This gives the shared mesh itself, whereas Unity's mesh getter makes this filter its own
        /// copy on the first read.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        Material m_Material;
        bool m_Instanced;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => m_Material; set { m_Material = value; m_Instanced = false; } }

        // The first read gives this renderer its own copy of the shared material, as in Unity.
        public Material material
        {
            get
            {
                if (!m_Instanced && m_Material != null)
                {
                    m_Material = (Material)Instantiate(m_Material);
                    m_Material.name += " (Instance)";
                }
                m_Instanced = true;
                return m_Material;
            }
            set { m_Material = value; m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
