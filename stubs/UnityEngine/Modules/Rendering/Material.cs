// Stand-in for the Unity engine (rendering module): Shader, Material and MaterialPropertyBlock. A material holds
// the properties and keywords that scripts set and reads them back; shaders are names. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> ids_ = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> found_ = new Dictionary<string, Shader>();
        private static readonly HashSet<string> globalKeywords_ = new HashSet<string>();
        internal static readonly PropertyStore globals = new PropertyStore();

        private Shader(string name) { this.name = name; }

        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public static string globalRenderPipeline { get; set; } = "";
        public int maximumLOD { get; set; } = int.MaxValue;
        public bool isSupported { get { return true; } }
        /// <summary>
        /// The queue is fixed at 2000 for every shader here, while Unity reports the render queue
        /// the shader declares, so Material.renderQueue falls back to 2000 whenever no override was
        /// set.
        /// </summary>
        public int renderQueue { get { return 2000; } }

        // Every shader asked for by name is there; it is only a name here.
        public static Shader Find(string name)
        {
            // Unity returns null for a name that no shader has, but this stub creates a shader for
            // any non-null name and caches it, so a mistyped name still yields a shader.
            if (name == null) return null;
            lock (found_)
            {
                Shader s;
                if (!found_.TryGetValue(name, out s) || s == null) found_[name] = s = new Shader(name);
                return s;
            }
        }

        public static int PropertyToID(string name)
        {
            lock (ids_)
            {
                int id;
                if (!ids_.TryGetValue(name, out id)) ids_[name] = id = ids_.Count + 1;
                return id;
            }
        }

        public static void EnableKeyword(string keyword) { globalKeywords_.Add(keyword); }
        public static void DisableKeyword(string keyword) { globalKeywords_.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return globalKeywords_.Contains(keyword); }
        /// <summary>
        /// This does nothing here, while Unity compiles and loads the shader variants ahead of use.
        /// </summary>
        public static void WarmupAllShaders() { }

        public static void SetGlobalFloat(string name, float value) { globals.Set(PropertyToID(name), value); }
        public static void SetGlobalFloat(int nameID, float value) { globals.Set(nameID, value); }
        public static void SetGlobalInt(string name, int value) { globals.Set(PropertyToID(name), (float)value); }
        public static void SetGlobalInt(int nameID, int value) { globals.Set(nameID, (float)value); }
        public static void SetGlobalColor(string name, Color value) { globals.Set(PropertyToID(name), value); }
        public static void SetGlobalColor(int nameID, Color value) { globals.Set(nameID, value); }
        public static void SetGlobalVector(string name, Vector4 value) { globals.Set(PropertyToID(name), value); }
        public static void SetGlobalVector(int nameID, Vector4 value) { globals.Set(nameID, value); }
        public static void SetGlobalTexture(string name, Texture value) { globals.Set(PropertyToID(name), value); }
        public static void SetGlobalTexture(int nameID, Texture value) { globals.Set(nameID, value); }
        public static void SetGlobalMatrix(string name, Matrix4x4 value) { globals.Set(PropertyToID(name), value); }
        public static float GetGlobalFloat(string name) { return globals.Get(PropertyToID(name), 0f); }
        public static int GetGlobalInt(string name) { return (int)globals.Get(PropertyToID(name), 0f); }
        public static Color GetGlobalColor(string name) { return globals.Get(PropertyToID(name), Color.clear); }
        public static Vector4 GetGlobalVector(string name) { return globals.Get(PropertyToID(name), Vector4.zero); }
        public static Texture GetGlobalTexture(string name) { return globals.Get<Texture>(PropertyToID(name), null); }
    }

    // Values by property id, as materials and property blocks keep them.
    internal sealed class PropertyStore
    {
        private readonly Dictionary<int, object> values_ = new Dictionary<int, object>();

        public void Set(int id, object value) { values_[id] = value; }
        public bool Has(int id) { return values_.ContainsKey(id); }
        public void Clear() { values_.Clear(); }
        public bool IsEmpty { get { return values_.Count == 0; } }

        public T Get<T>(int id, T fallback)
        {
            object v;
            return values_.TryGetValue(id, out v) && v is T ? (T)v : fallback;
        }

        public void CopyFrom(PropertyStore other)
        {
            values_.Clear();
            foreach (KeyValuePair<int, object> kv in other.values_) values_[kv.Key] = kv.Value;
        }
    }

    public class Material : Object
    {
        private static readonly int MainTex = Shader.PropertyToID("_MainTex");
        private static readonly int ColorId = Shader.PropertyToID("_Color");

        internal readonly PropertyStore props = new PropertyStore();
        private readonly Dictionary<int, Vector2> offsets_ = new Dictionary<int, Vector2>();
        private readonly Dictionary<int, Vector2> scales_ = new Dictionary<int, Vector2>();
        private readonly Dictionary<string, string> tags_ = new Dictionary<string, string>();
        private readonly HashSet<string> keywords_ = new HashSet<string>();
        private int renderQueue_ = -1;

        // The renderer that made this copy for itself by reading its material(s).
        internal Renderer owner;

        // A material asset loaded by path (missing art): blank, with no shader.
        private Material() { name = ""; }

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            CopyPropertiesFromMaterial(source);
        }

        /// <summary>
        /// The string is taken as a shader name and passed to Find, whereas Unity's obsolete
        /// constructor of this shape took shader source text.
        /// </summary>
        public Material(string contents) { shader = Shader.Find(contents); name = contents; }

        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }
        public bool enableInstancing { get; set; }
        public bool doubleSidedGI { get; set; }
        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; }
        public int passCount { get { return 1; } }

        public int renderQueue
        {
            get { return renderQueue_ >= 0 ? renderQueue_ : (shader != null ? shader.renderQueue : 2000); }
            set { renderQueue_ = value; }
        }

        public Color color { get { return GetColor(ColorId); } set { SetColor(ColorId, value); } }
        public Texture mainTexture { get { return GetTexture(MainTex); } set { SetTexture(MainTex, value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset(MainTex); } set { SetTextureOffset(MainTex, value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale(MainTex); } set { SetTextureScale(MainTex, value); } }

        public string[] shaderKeywords
        {
            get { return new List<string>(keywords_).ToArray(); }
            set { keywords_.Clear(); if (value != null) foreach (string k in value) keywords_.Add(k); }
        }

        public void EnableKeyword(string keyword) { keywords_.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords_.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords_.Contains(keyword); }

        // Only what has been set is known: there is no shader source to list properties from.
        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// Unity answers from the properties the shader declares; here only ids that have been set
        /// count, plus _MainTex and _Color, which count even when never set.
        /// </summary>
        public bool HasProperty(int nameID) { return props.Has(nameID) || nameID == MainTex || nameID == ColorId; }

        public void SetFloat(string name, float value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { props.Set(nameID, value); }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return props.Get(nameID, 0f); }

        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }

        public void SetColor(string name, Color value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { props.Set(nameID, value); }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return props.Get(nameID, nameID == ColorId ? Color.white : Color.clear); }

        public void SetVector(string name, Vector4 value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { props.Set(nameID, value); }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID) { return props.Get(nameID, Vector4.zero); }

        public void SetMatrix(string name, Matrix4x4 value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetMatrix(int nameID, Matrix4x4 value) { props.Set(nameID, value); }
        public Matrix4x4 GetMatrix(string name) { return props.Get(Shader.PropertyToID(name), Matrix4x4.identity); }
        public Matrix4x4 GetMatrix(int nameID) { return props.Get(nameID, Matrix4x4.identity); }

        public void SetTexture(string name, Texture value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { props.Set(nameID, value); }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return props.Get<Texture>(nameID, null); }

        public void SetTextureOffset(string name, Vector2 value) { offsets_[Shader.PropertyToID(name)] = value; }
        public void SetTextureOffset(int nameID, Vector2 value) { offsets_[nameID] = value; }
        public Vector2 GetTextureOffset(string name) { return GetTextureOffset(Shader.PropertyToID(name)); }
        public Vector2 GetTextureOffset(int nameID) { Vector2 v; return offsets_.TryGetValue(nameID, out v) ? v : Vector2.zero; }
        public void SetTextureScale(string name, Vector2 value) { scales_[Shader.PropertyToID(name)] = value; }
        public void SetTextureScale(int nameID, Vector2 value) { scales_[nameID] = value; }
        public Vector2 GetTextureScale(string name) { return GetTextureScale(Shader.PropertyToID(name)); }
        public Vector2 GetTextureScale(int nameID) { Vector2 v; return scales_.TryGetValue(nameID, out v) ? v : Vector2.one; }

        public string GetTag(string tag, bool searchFallbacks) { return GetTag(tag, searchFallbacks, ""); }
        /// <summary>
        /// Only tags set through SetOverrideTag are found; Unity also reads the tags the shader
        /// itself declares, so a shader tag gives defaultValue here.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) { string v; return tags_.TryGetValue(tag, out v) ? v : defaultValue; }
        public void SetOverrideTag(string tag, string val) { tags_[tag] = val; }

        public bool SetPass(int pass) { return true; }
        /// <summary>
        /// Unity gives the index of a pass with that name, but here the result is always -1, and
        /// SetShaderPassEnabled below stores nothing.
        /// </summary>
        public int FindPass(string passName) { return -1; }
        public void SetShaderPassEnabled(string passName, bool enabled) { }

        /// <summary>
        /// Unity blends the colors and floats of the two materials by t; here the whole property
        /// set of start (t below 0.5) or end is copied.
        /// </summary>
        public void Lerp(Material start, Material end, float t) { CopyPropertiesFromMaterial(t < 0.5f ? start : end); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            props.CopyFrom(mat.props);
            offsets_.Clear(); foreach (KeyValuePair<int, Vector2> kv in mat.offsets_) offsets_[kv.Key] = kv.Value;
            scales_.Clear(); foreach (KeyValuePair<int, Vector2> kv in mat.scales_) scales_[kv.Key] = kv.Value;
            keywords_.Clear(); foreach (string k in mat.keywords_) keywords_.Add(k);
            tags_.Clear(); foreach (KeyValuePair<string, string> kv in mat.tags_) tags_[kv.Key] = kv.Value;
            renderQueue_ = mat.renderQueue_;
            enableInstancing = mat.enableInstancing;
            globalIlluminationFlags = mat.globalIlluminationFlags;
        }
    }

    [Flags]
    public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1, BakedEmissive = 2, EmissiveIsBlack = 4, AnyEmissive = 3 }

    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertyStore props = new PropertyStore();

        public MaterialPropertyBlock() { }

        public bool isEmpty { get { return props.IsEmpty; } }
        public void Clear() { props.Clear(); }

        public void SetFloat(string name, float value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { props.Set(nameID, value); }
        public float GetFloat(string name) { return props.Get(Shader.PropertyToID(name), 0f); }
        public float GetFloat(int nameID) { return props.Get(nameID, 0f); }
        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }
        public void SetColor(string name, Color value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { props.Set(nameID, value); }
        public Color GetColor(string name) { return props.Get(Shader.PropertyToID(name), Color.clear); }
        public Color GetColor(int nameID) { return props.Get(nameID, Color.clear); }
        public void SetVector(string name, Vector4 value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { props.Set(nameID, value); }
        public Vector4 GetVector(string name) { return props.Get(Shader.PropertyToID(name), Vector4.zero); }
        public Vector4 GetVector(int nameID) { return props.Get(nameID, Vector4.zero); }
        public void SetMatrix(string name, Matrix4x4 value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetMatrix(int nameID, Matrix4x4 value) { props.Set(nameID, value); }
        public void SetTexture(string name, Texture value) { props.Set(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { props.Set(nameID, value); }
        public Texture GetTexture(string name) { return props.Get<Texture>(Shader.PropertyToID(name), null); }
        public Texture GetTexture(int nameID) { return props.Get<Texture>(nameID, null); }

        internal void CopyFrom(MaterialPropertyBlock other) { props.CopyFrom(other.props); }
    }
}
