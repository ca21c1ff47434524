// Stand-in for the Unity engine: Resources and TextAsset. Text assets are read from the Resources folder
// beside the program (AppContext.BaseDirectory/Resources/<path>.txt|.bytes|.json|...; EngineHost.ResourcesPath
// changes the folder). No prefab or art is shipped, so:
// - a GameObject (or untyped) load of a path with no text file gives a blank prefab placeholder: a GameObject
//   named after the last path segment, with a RectTransform, carrying the component whose type name is that
//   segment (found by simple name, the game's types first), its serialized fields filled as EngineHost describes;
//   it stays out of every scene (no messages run on it) and Instantiate clones it; where the segment names no
//   component type, the prefab is missing art (an image: Images/...) and carries a SpriteRenderer holding a
//   blank Sprite named after the segment;
// - a component-typed load gives that component on the placeholder (added to it if the segment names no type);
// - a path that the start gave a shape (EngineHost.RegisterPrefab / AddToPrefab), or whose folder it gave one
//   ("Prefabs/Border/": every prefab there), is built to that shape instead (a UI object unless the root lists
//   Transform; an object named as the blank made for a field is that blank), with the references, values and
//   calls between its objects that EngineHost.LinkInPrefab / SetInPrefab / CallInPrefab give; where the start
//   gave the named component's type (or a base type) a shape by its name, the placeholder carries that shape's
//   components first and holds its objects;
// - any other asset type (Sprite, Texture2D, AudioClip, Material, ...) gives a blank instance made with its
//   parameterless constructor, named after the last path segment.
// Every result is cached per path and type, as Unity returns the same asset each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }
        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    using (var reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                        m_Text = reader.ReadToEnd();
                }
                return m_Text;
            }
        }
        public byte[] bytes { get { return m_Bytes; } }
        public long dataSize { get { return m_Bytes.Length; } }
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", ".tsv" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly HashSet<Object> s_Assets = new HashSet<Object>();
        internal static string s_Root;

        internal static string Root { get { return s_Root ?? Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void ClearCache()
        {
            s_Cache.Clear();
            s_Assets.Clear();
        }

        internal static bool IsCachedAsset(Object o) { return s_Assets.Contains(o); }

        static string LastSegment(string path)
        {
            string p = path.Replace('\\', '/').TrimEnd('/');
            int slash = p.LastIndexOf('/');
            return slash < 0 ? p : p.Substring(slash + 1);
        }

        // The text file for a resource path, matching names without regard to case as Unity does.
        static string FindTextFile(string path)
        {
            string root = Root;
            string rel = path.Replace('\\', '/').Trim('/');
            foreach (string ext in TextExtensions)
            {
                string direct = Path.Combine(root, rel + ext);
                if (File.Exists(direct)) return direct;
            }
            if (!Directory.Exists(root)) return null;
            string[] parts = rel.Split('/');
            string dir = root;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                if (next == null) return null;
                dir = next;
            }
            string last = parts[parts.Length - 1];
            foreach (string f in Directory.GetFiles(dir))
            {
                string ext = Path.GetExtension(f);
                if (Array.IndexOf(TextExtensions, ext.ToLowerInvariant()) < 0) continue;
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase)) return f;
            }
            return null;
        }

        // Resource paths are not case-sensitive.
        static string Key(string kind, string path) { return kind + ":" + path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

        static T Cached<T>(string key, Func<T> make) where T : Object
        {
            Object o;
            if (s_Cache.TryGetValue(key, out o) && o) return (T)o;
            T made = make();
            if (made != null)
            {
                s_Cache[key] = made;
                s_Assets.Add(made);
            }
            return made;
        }

        static TextAsset LoadText(string path)
        {
            return Cached(Key("text", path), () =>
            {
                string file = FindTextFile(path);
                return file == null ? null : new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            });
        }

        // Prefab shapes given by the start (EngineHost.RegisterPrefab / AddToPrefab): per path, the root's components
        // and the objects under it ("A/B" puts B under A), each with the components it carries.
        static readonly Dictionary<string, List<KeyValuePair<string, Type[]>>> s_Shapes = new Dictionary<string, List<KeyValuePair<string, Type[]>>>();

        // A path ending in '/' names a folder: the shape of every prefab in it (each named after its own path).
        static string RegisteredKey(string path)
        {
            if (!path.EndsWith("/")) return Key("prefab", path);
            string prefabs = Key("prefab", path);
            foreach (string cached in new List<string>(s_Cache.Keys))
                if (cached.StartsWith(prefabs + "/")) s_Cache.Remove(cached);
            return Key("folder", path);
        }

        // The key of the shape or links a path is built with: its own, else its folder's.
        static string ShapeKey(string path)
        {
            string key = Key("prefab", path);
            if (s_Shapes.ContainsKey(key) || s_Links.ContainsKey(key)) return key;
            string folder = path.Replace('\\', '/').TrimEnd('/');
            folder = folder.Substring(0, folder.LastIndexOf('/') + 1);
            return folder.Length == 0 ? key : Key("folder", folder);
        }

        internal static void AddToShape(string path, string objectPath, Type[] components, bool restart)
        {
            string key = RegisteredKey(path);
            List<KeyValuePair<string, Type[]>> shape;
            if (restart || !s_Shapes.TryGetValue(key, out shape)) s_Shapes[key] = shape = new List<KeyValuePair<string, Type[]>>();
            if (restart) s_Links.Remove(key);
            shape.Add(new KeyValuePair<string, Type[]>((objectPath ?? "").Trim('/'), components ?? new Type[0]));
            s_Cache.Remove(key);
        }

        static readonly Dictionary<string, List<Engine.Link>> s_Links = new Dictionary<string, List<Engine.Link>>();

        internal static void AddLink(string path, Engine.Link link)
        {
            string key = RegisteredKey(path);
            List<Engine.Link> links;
            if (!s_Links.TryGetValue(key, out links)) s_Links[key] = links = new List<Engine.Link>();
            links.Add(link);
            s_Cache.Remove(key);
        }

        internal static void ClearShapes()
        {
            s_Shapes.Clear();
            s_Links.Clear();
            s_Sizes.Clear();
        }

        // Sets the references given with EngineHost.LinkInPrefab between the objects of a built prefab.
        static GameObject Linked(string path, GameObject root)
        {
            List<Engine.Link> links;
            if (s_Links.TryGetValue(ShapeKey(path), out links))
                foreach (Engine.Link link in links) link.Set(p => p.Length == 0 ? root.transform : root.transform.Find(p), "Prefab '" + path + "'");
            return root;
        }

        // Array lengths given by the start (EngineHost.SizeInPrefab): per "TypeName.field", the length and whether
        // its entries are blanks.
        static readonly Dictionary<string, KeyValuePair<int, bool>> s_Sizes = new Dictionary<string, KeyValuePair<int, bool>>();

        internal static void AddSize(string typeName, string field, int length, bool blanks)
        {
            s_Sizes[typeName + "." + field] = new KeyValuePair<int, bool>(length, blanks);
        }

        // The length given to a field of this type (or a base type) and whether its entries are blanks; -1 where none.
        internal static int GivenSize(Type type, string field, out bool blanks)
        {
            KeyValuePair<int, bool> size;
            blanks = true;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                if (s_Sizes.TryGetValue(t.Name + "." + field, out size)) { blanks = size.Value; return size.Key; }
            return -1;
        }

        static GameObject LoadPrefab(string path)
        {
            return Cached(Key("prefab", path), () =>
            {
                string name = LastSegment(path);
                GameObject shaped = BuildShape(path);
                if (shaped != null) return Linked(path, shaped);
                Type type = Engine.FindTypeByName(name, typeof(Component));
                // The shape that the start gave the component's type (or a base type) by name.
                List<KeyValuePair<string, Type[]>> typeShape = type == null ? null : TypeShape(type);
                var types = new List<Type>();
                if (typeShape != null && typeShape[0].Key.Length == 0) types.AddRange(typeShape[0].Value);
                if (!types.Contains(type)) types.Add(type);
                GameObject blank = Engine.BuildBlank(name, types.ToArray(), true);
                if (typeShape != null) BuildShapeObjects(blank, typeShape);
                if (type == null) ((SpriteRenderer)Engine.AddComponent(blank, typeof(SpriteRenderer))).sprite = BlankSprite(name);
                return Linked(path, blank);
            });
        }

        // A new object built to the shape the start gave this path (or the path's folder: "Folder/"), or null where
        // it gave none.
        internal static GameObject BuildShape(string path)
        {
            List<KeyValuePair<string, Type[]>> shape;
            if (!s_Shapes.TryGetValue(Key("prefab", path), out shape) && !s_Shapes.TryGetValue(ShapeKey(path), out shape)) return null;
            // A prefab is a UI object (RectTransform) unless its root lists Transform: a 3D model, as a baller.
            Type[] rootTypes = shape[0].Key.Length == 0 ? shape[0].Value : new Type[0];
            GameObject root = Engine.BuildBlank(LastSegment(path), rootTypes, Array.IndexOf(rootTypes, typeof(Transform)) < 0);
            BuildShapeObjects(root, shape);
            return root;
        }

        // The objects of a shape under its root. As in a scene, where the object's parent or one above it already
        // holds a child of that name (the blank made for a field), that child is moved there and given the components.
        internal static void BuildShapeObjects(GameObject root, List<KeyValuePair<string, Type[]>> shape)
        {
            foreach (KeyValuePair<string, Type[]> o in shape)
            {
                if (o.Key.Length == 0) continue;
                int slash = o.Key.LastIndexOf('/');
                Transform parent = slash < 0 ? root.transform : root.transform.Find(o.Key.Substring(0, slash));
                if (parent == null) throw new ArgumentException("Prefab shape: no object '" + o.Key.Substring(0, slash) + "' to hold '" + o.Key + "'.");
                string name = o.Key.Substring(slash + 1);
                Transform made = null;
                for (Transform a = parent; a != null && made == null; a = a.parent) made = a.Find(name);
                if (made == null)
                {
                    GameObject blank = Engine.BuildBlank(name, o.Value, parent is RectTransform);
                    Engine.Reparent(blank.transform, parent);
                    // A nested prefab: where the start gave one of its components' types a shape, it holds that shape's objects.
                    foreach (Type t in o.Value)
                    {
                        List<KeyValuePair<string, Type[]>> nested = t == null ? null : TypeShape(t);
                        if (nested != null && nested != shape) BuildShapeObjects(blank, nested);
                    }
                    continue;
                }
                Engine.Reparent(made, parent);
                foreach (Type t in o.Value)
                {
                    if (made.gameObject.GetComponent(t) != null) continue;
                    Component c = Engine.AddComponent(made.gameObject, t);
                    if (c != null) Engine.FillWidgetFields(c, 0, new List<Type>());
                }
            }
        }

        // The shape the start gave a component type's name, or its nearest base type's name (a nested prefab).
        internal static List<KeyValuePair<string, Type[]>> TypeShape(Type type)
        {
            List<KeyValuePair<string, Type[]>> shape;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                if (s_Shapes.TryGetValue(Key("prefab", t.Name), out shape)) return shape;
            return null;
        }

        // Missing art: a blank sprite named after the image, over a blank texture.
        static Sprite BlankSprite(string name)
        {
            var texture = new Texture2D(4, 4) { name = name };
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) throw new ArgumentNullException("path");
            Type type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                TextAsset text = LoadText(path);
                if (text != null || type == typeof(TextAsset)) return text;
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadPrefab(path);
                Component c = prefab.GetComponent(type);
                if (c == null && !type.IsAbstract)
                {
                    c = Engine.AddComponent(prefab, type);
                    if (c != null) Engine.FillWidgetFields(c, 0, new List<Type>());
                }
                return c;
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            return Cached(Key("asset:" + type.FullName, path), () =>
            {
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null)
                {
                    Debug.LogWarning("Resources.Load: no blank " + type.Name + " can be made for '" + path + "'.");
                    return null;
                }
                Object o = (Object)ctor.Invoke(null);
                o.name = LastSegment(path);
                return o;
            });
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            Type type = systemTypeInstance ?? typeof(Object);
            if (type != typeof(Object) && type != typeof(TextAsset)) return list.ToArray();
            string rel = path.Replace('\\', '/').Trim('/');
            string dir = Path.Combine(Root, rel);
            if (Directory.Exists(dir))
            {
                var files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (string f in files)
                {
                    if (Array.IndexOf(TextExtensions, Path.GetExtension(f).ToLowerInvariant()) < 0) continue;
                    string sub = Path.GetRelativePath(Root, f).Replace('\\', '/');
                    sub = sub.Substring(0, sub.Length - Path.GetExtension(sub).Length);
                    TextAsset t = LoadText(sub);
                    if (t != null) list.Add(t);
                }
            }
            else
            {
                TextAsset t = LoadText(path);
                if (t != null) list.Add(t);
            }
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest();
            request.m_Asset = Load(path, type);
            request.SetDone();
            return request;
        }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var list = new List<Object>();
            foreach (Object o in s_Assets)
                if (o && type.IsInstanceOfType(o)) list.Add(o);
            foreach (Object o in Engine.FindObjectsOfType(type, false))
                if (!list.Contains(o)) list.Add(o);
            return list.ToArray();
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            Object[] all = FindObjectsOfTypeAll(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }
    }
}
