// Stand-in for the rest of the Unity player the app touches (UnityEngine, .Rendering,
// .SceneManagement, .Video): Application (an Android player), scenes loaded through builders the
// host registers, command buffers that copy textures, GL plugin events, immediate-mode GUI buttons
// the host clicks. Written for this project; not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public sealed class Application
    {
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>Set by the host; the build output's StreamingAssets folder by default.</summary>
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>Set by the host; the build output's PersistentData folder by default.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
            Engine.SendToAll("OnApplicationQuit");
        }

        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
    }

    public sealed class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;
    }

    public sealed class GL
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void RenderEvent(int eventID);

        // Runs the native plugin's render-event function at once (there is no render thread).
        public static void IssuePluginEvent(IntPtr callback, int eventID)
        {
            if (callback == IntPtr.Zero) return;
            Marshal.GetDelegateForFunctionPointer<RenderEvent>(callback)(eventID);
        }
    }

    public class GUI
    {
        static readonly List<Vector2> s_Clicks = new List<Vector2>();

        /// <summary>True when the host clicked inside the rect (GUI space: origin top-left) this frame.</summary>
        public static bool Button(Rect position, string text)
        {
            Vector2 hit = s_Clicks.FirstOrDefault(position.Contains);
            if (!s_Clicks.Any(position.Contains)) return false;
            s_Clicks.Remove(hit);
            return true;
        }

        internal static void Click(Vector2 point) => s_Clicks.Add(point);
        internal static void EndFrame() => s_Clicks.Clear();
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}

namespace UnityEngine.Rendering
{
    public enum CameraEvent { BeforeDepthTexture = 0, BeforeForwardOpaque = 2, AfterForwardOpaque = 3 }

    public enum BuiltinRenderTextureType { CurrentActive = 1, CameraTarget = 2 }

    public struct RenderTargetIdentifier
    {
        internal BuiltinRenderTextureType m_Type;
        internal Texture m_Texture;

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier { m_Type = type };
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier { m_Texture = tex };
    }

    public class CommandBuffer
    {
        readonly List<(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat)> m_Blits = new List<(RenderTargetIdentifier, RenderTargetIdentifier, Material)>();

        public string name { get; set; } = "";
        public void Blit(Texture source, RenderTargetIdentifier dest) => m_Blits.Add((source, dest, null));
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat) => m_Blits.Add((source, dest, mat));
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) => m_Blits.Add((source, dest, null));
        public void Release() => m_Blits.Clear();

        // Each blit copies its source's pixels, scaled, into its destination (the camera's target
        // for CurrentActive, on either side); the material's shader is not run.
        internal void Execute(RenderTexture cameraTarget)
        {
            foreach ((RenderTargetIdentifier from, RenderTargetIdentifier dest, Material _) in m_Blits)
            {
                Texture source = from.m_Texture ?? (from.m_Type == 0 ? null : cameraTarget ?? RenderTexture.active);
                Texture target = dest.m_Texture ?? cameraTarget ?? RenderTexture.active;
                if (source == null || target == null || source.m_Pixels.Length == 0) continue;
                if (target is RenderTexture rt) rt.Create();
                for (int y = 0; y < target.height; y++)
                    for (int x = 0; x < target.width; x++)
                        target.m_Pixels[y * target.width + x] =
                            source.m_Pixels[(y * source.height / target.height) * source.width + x * source.width / target.width];
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<(string, AsyncOperation)> s_Pending = new List<(string, AsyncOperation)>();

        internal static void Register(string name, Action builder) => s_Builders[name] = builder;

        /// <summary>Loads at the end of this frame: what is not kept on load goes, the scene's builder runs.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!s_Builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            s_Pending.Add((sceneName, op));
            return op;
        }

        internal static void LoadNow(string sceneName)
        {
            foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent is null && !o.m_KeepOnLoad).ToArray())
                Object.DestroyImmediate(root);
            s_Builders[sceneName]();
        }

        internal static void EndFrame()
        {
            while (s_Pending.Count > 0)
            {
                (string name, AsyncOperation op) = s_Pending[0];
                s_Pending.RemoveAt(0);
                LoadNow(name);
                op.isDone = true;
            }
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Builders.Clear();
        }
    }
}

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
