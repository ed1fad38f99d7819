// Stand-in for Unity's assets (UnityEngine): Resources and AssetBundles are files in one plain JSON
// prefab format, {"name", "tag", "layer", "active", "components": [{"type": "BoxCollider", "size":
// [1,1,1]}], "children": [...]}; a bundle is {"assets": [...]} of such prefabs, or of {"type":
// "AudioClip" | "Texture2D", "name", ...}. Textures hold pixels (PNG and JPEG decoded by StbImageSharp);
// materials keep their property values by name; JsonUtility hands on to System.Text.Json.
// Written for this project; not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's textures, audio, shaders, materials, Resources, AssetBundles and
    /// JsonUtility on plain in-memory data. Textures keep a Color array indexed y * width + x, and
    /// materials keep a name-to-value map. Resources caches each loaded asset by its full path, and
    /// both Resources and AssetBundle build their objects through AssetFile. AssetFile picks the
    /// object to make from the JSON "type" and sets component members by reflection.
    /// </summary>
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        internal Color[] m_Pixels = new Color[0];

        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;

        internal void Resize(int w, int h)
        {
            m_Width = w;
            m_Height = h;
            m_Pixels = new Color[w * h];
        }

        internal override Object CloneAsset()
        {
            var copy = (Texture)base.CloneAsset();
            copy.m_Pixels = (Color[])m_Pixels.Clone();
            return copy;
        }
    }

    public sealed class Texture2D : Texture
    {
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        // The native texture this one shows (a small id from the device, see CreateExternalTexture).
        internal IntPtr m_Native;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipChain argument is ignored and no mip levels are kept, whereas Unity builds a mip
        /// chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        public static Texture2D CreateExternalTexture(int width, int height, TextureFormat format, bool mipChain, bool linear, IntPtr nativeTex) =>
            new Texture2D(width, height, format, mipChain) { m_Native = nativeTex };

        public void UpdateExternalTexture(IntPtr nativeTex) => m_Native = nativeTex;

        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % m_Width) + m_Width) % m_Width;
                y = ((y % m_Height) + m_Height) % m_Height;
            }
            else
            {
                x = Mathf.Clamp(x, 0, m_Width - 1);
                y = Mathf.Clamp(y, 0, m_Height - 1);
            }
            return y * m_Width + x;
        }

        public Color GetPixel(int x, int y) => m_Pixels.Length == 0 ? Color.clear : m_Pixels[Index(x, y)];

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        /// <summary>
        /// Both overloads do nothing, because SetPixel already writes into the pixel array; Unity's
        /// Apply copies the changed pixels to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps) { }
        public void Apply() { }

        // Copies from RenderTexture.active: the source rect lands at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            RenderTexture src = RenderTexture.active;
            if (src == null) return;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y;
                    if (sx < 0 || sy < 0 || sx >= src.width || sy >= src.height) continue;
                    SetPixel(destX + x, destY + y, src.m_Pixels[sy * src.width + sx]);
                }
        }

        // Row 0 is the bottom row, as in Unity; RGBA, one byte a channel.
        public byte[] GetRawTextureData()
        {
            // This always gives four bytes a pixel, whatever format says. Unity lays the data out
            // in the texture's own format, so an RGB24 texture there gives three bytes a pixel.
            var data = new byte[m_Pixels.Length * 4];
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                Color32 c = m_Pixels[i];
                data[i * 4] = c.r; data[i * 4 + 1] = c.g; data[i * 4 + 2] = c.b; data[i * 4 + 3] = c.a;
            }
            return data;
        }
    }

    public static class ImageConversion
    {
        /// <summary>Decodes a PNG or JPEG into the texture, which takes the image's size.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            tex.Resize(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    tex.m_Pixels[y * image.Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; }
        bool m_Created;

        public RenderTexture(int width, int height, int depth)
        {
            this.depth = depth;
            m_Width = width;
            m_Height = height;
        }

        public bool Create()
        {
            if (!m_Created) m_Pixels = new Color[m_Width * m_Height];
            m_Created = true;
            return true;
        }

        public void Release()
        {
            m_Pixels = new Color[0];
            m_Created = false;
        }

        internal void Fill(Color color)
        {
            Create();
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = color;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }

        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);
    }

    // Plays nothing; keeps what it was told to play and whether it is playing.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Since nothing plays, isPlaying stays true until Pause or Stop is called. In Unity it
        /// turns false once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        internal static readonly Dictionary<string, Texture> s_GlobalTextures = new Dictionary<string, Texture>();

        /// <summary>
        /// An unknown name gets a new shader, which is then cached under that name, so this never
        /// returns null. Unity's Find gives null for a shader that does not exist.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!s_Shaders.TryGetValue(name, out Shader shader)) s_Shaders[name] = shader = new Shader { name = name };
            return shader;
        }

        public static void SetGlobalTexture(string name, Texture value) => s_GlobalTextures[name] = value;
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetFloat(string name, float value) => m_Values[name] = value;
        public void SetInt(string name, int value) => m_Values[name] = (float)value;
        public void SetMatrix(string name, Matrix4x4 value) => m_Values[name] = value;
        public void SetTexture(string name, Texture value) => m_Values[name] = value;
        public void SetVector(string name, Vector4 value) => m_Values[name] = value;
        public void SetColor(string name, Color value) => m_Values[name] = value;

        T Get<T>(string name) => m_Values.TryGetValue(name, out object v) && v is T t ? t : default;
        /// <summary>
        /// This is true only for names set on this material. Unity instead asks the shader whether
        /// it declares the property.
        /// </summary>
        public bool HasProperty(string name) => m_Values.ContainsKey(name);
        public float GetFloat(string name) => Get<float>(name);
        public Matrix4x4 GetMatrix(string name) => Get<Matrix4x4>(name);
        public Texture GetTexture(string name) => Get<Texture>(name);
        public Vector4 GetVector(string name) => Get<Vector4>(name);
        public Color GetColor(string name) => Get<Color>(name);

        internal override Object CloneAsset()
        {
            var copy = (Material)base.CloneAsset();
            copy.m_Values = new Dictionary<string, object>(m_Values);
            return copy;
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public float characterSize { get; set; } = 1f;
        public int fontSize { get; set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>Where the Resources folder is (the build output's Resources by default).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Root, path);
            if (!s_Loaded.TryGetValue(file, out Object asset) || asset == null)
            {
                asset = AssetFile.Load(file);
                if (asset != null) s_Loaded[file] = asset;
            }
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public class AssetBundle : Object
    {
        readonly List<Object> m_Assets;

        AssetBundle(List<Object> assets) { m_Assets = assets; }

        public Object mainAsset => m_Assets.FirstOrDefault();

        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                using JsonDocument doc = JsonDocument.Parse(binary);
                return new AssetBundle(doc.RootElement.GetProperty("assets").EnumerateArray().Select(AssetFile.FromJson).ToList());
            }
            catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
        }

        public Object LoadAsset(string name, Type type) => m_Assets.FirstOrDefault(a => a.name == name && type.IsInstanceOfType(a));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object[] LoadAllAssets(Type type) => m_Assets.Where(type.IsInstanceOfType).ToArray();

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object a in m_Assets) a.m_Destroyed = true;
            m_Destroyed = true;
        }
    }

    // Reads the plain asset files: prefabs (.json), images (.png, .jpg).
    static class AssetFile
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static Object Load(string pathWithoutExtension)
        {
            foreach (string ext in new[] { ".json", ".png", ".jpg" })
            {
                string file = pathWithoutExtension + ext;
                if (!File.Exists(file)) continue;
                if (ext == ".json")
                {
                    using JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(file));
                    return FromJson(doc.RootElement);
                }
                var tex = new Texture2D(2, 2) { name = Path.GetFileName(pathWithoutExtension) };
                return tex.LoadImage(File.ReadAllBytes(file)) ? tex : null;
            }
            return null;
        }

        internal static Object FromJson(JsonElement e)
        {
            string name = e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "";
            string type = e.TryGetProperty("type", out JsonElement t) ? t.GetString() : "GameObject";
            switch (type)
            {
                case "AudioClip":
                    return new AudioClip { name = name, length = e.TryGetProperty("length", out JsonElement l) ? l.GetSingle() : 0 };
                case "Texture2D":
                    return new Texture2D(e.GetProperty("width").GetInt32(), e.GetProperty("height").GetInt32()) { name = name };
                default:
                    return Prefab(e, null);
            }
        }

        static GameObject Prefab(JsonElement e, Transform parent)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", true);
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("active", out JsonElement active)) go.m_ActiveSelf = active.GetBoolean();
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Type ct = FindType(c.GetProperty("type").GetString());
                    Component comp = go.AddComponent(ct);
                    foreach (JsonProperty p in c.EnumerateObject())
                        if (p.Name != "type") Set(comp, p.Name, p.Value);
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Prefab(child, go.transform);
            return go;
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type found)) return found;
            found = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null); } })
                .Where(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
                .OrderBy(x => x.Namespace != null && x.Namespace.StartsWith("UnityEngine") ? 0 : 1)
                .FirstOrDefault() ?? throw new InvalidOperationException("No component type named " + name);
            return s_Types[name] = found;
        }

        static void Set(Component comp, string member, JsonElement value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            PropertyInfo prop = comp.GetType().GetProperty(member, flags);
            FieldInfo field = prop == null ? comp.GetType().GetField(member, flags) : null;
            Type type = prop?.PropertyType ?? field?.FieldType ?? throw new InvalidOperationException(comp.GetType().Name + " has no member " + member);
            object v = Convert(value, type);
            if (prop != null) prop.SetValue(comp, v);
            else field.SetValue(comp, v);
        }

        static object Convert(JsonElement v, Type type)
        {
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type == typeof(Material)) return new Material(Shader.Find(v.GetString()));
            if (v.ValueKind == JsonValueKind.Array)
            {
                float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                float At(int i) => i < f.Length ? f[i] : 0;
                if (type == typeof(Vector2)) return new Vector2(At(0), At(1));
                if (type == typeof(Vector3)) return new Vector3(At(0), At(1), At(2));
                if (type == typeof(Vector4)) return new Vector4(At(0), At(1), At(2), At(3));
                if (type == typeof(Quaternion)) return new Quaternion(At(0), At(1), At(2), At(3));
                if (type == typeof(Color)) return new Color(At(0), At(1), At(2), f.Length > 3 ? f[3] : 1);
                if (type == typeof(Rect)) return new Rect(At(0), At(1), At(2), At(3));
            }
            throw new InvalidOperationException("Cannot set a " + type.Name + " from " + v);
        }
    }

    public static class JsonUtility
    {
        // Fields only, as Unity's serializer: properties are left out.
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver
            {
                Modifiers = { info =>
                {
                    // Only public fields are kept. A private field marked SerializeField, which
                    // Unity serializes, is left out here.
                    if (info.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object) return;
                    for (int i = info.Properties.Count - 1; i >= 0; i--)
                        if (!(info.Properties[i].AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute), false))
                            info.Properties.RemoveAt(i);
                } }
            }
        };

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
    }
}
