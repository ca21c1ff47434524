// Stand-in for the Unity engine: UnityEngine.SceneManagement (Scene, SceneManager) and the scene bookkeeping
// behind it. A scene is built from the list that the start registers with EngineHost.RegisterScene / AddToScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        public int handle { get { return m_Handle; } }
        public bool IsValid() { return Scenes.Get(m_Handle) != null; }
        public string name { get { Scenes.Info i = Scenes.Get(m_Handle); return i == null ? null : i.name; } }
        public string path { get { Scenes.Info i = Scenes.Get(m_Handle); return i == null ? null : i.path; } }
        public int buildIndex { get { Scenes.Info i = Scenes.Get(m_Handle); return i == null ? -1 : i.buildIndex; } }
        public bool isLoaded { get { Scenes.Info i = Scenes.Get(m_Handle); return i != null && i.isLoaded; } }
        public int rootCount { get { return IsValid() ? Scenes.Roots(m_Handle).Count : 0; } }

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            GetRootGameObjects(list);
            return list.ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            if (!IsValid()) return;
            foreach (Transform t in Scenes.Roots(m_Handle))
                if (!t.m_Destroyed) rootGameObjects.Add(t.gameObject);
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
        public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
        public bool Equals(Scene other) { return m_Handle == other.m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        internal static void RaiseSceneLoaded(Scene s, LoadSceneMode mode)
        {
            if (sceneLoaded != null)
                try { sceneLoaded(s, mode); } catch (Exception e) { Debug.LogException(e); }
        }
        internal static void RaiseSceneUnloaded(Scene s)
        {
            if (sceneUnloaded != null)
                try { sceneUnloaded(s); } catch (Exception e) { Debug.LogException(e); }
        }
        internal static void RaiseActiveSceneChanged(Scene from, Scene to)
        {
            if (activeSceneChanged != null)
                try { activeSceneChanged(from, to); } catch (Exception e) { Debug.LogException(e); }
        }

        public static int sceneCount { get { return Scenes.LoadedHandles().Count; } }
        public static int sceneCountInBuildSettings { get { return Scenes.DefinitionCount; } }

        public static Scene GetActiveScene() { return new Scene(Scenes.ActiveHandle); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = GetActiveScene();
            Scenes.ActiveHandle = scene.handle;
            if (old != scene) RaiseActiveSceneChanged(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) { return new Scene(Scenes.LoadedHandles()[index]); }
        /// <summary>
        /// Matches only a loaded scene's exact name here. Unity's GetSceneByName also accepts the
        /// scene's path.
        /// </summary>
        public static Scene GetSceneByName(string name)
        {
            foreach (int h in Scenes.LoadedHandles())
                if (Scenes.Get(h).name == name) return new Scene(h);
            return new Scene(0);
        }
        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (int h in Scenes.LoadedHandles())
                if (Scenes.Get(h).buildIndex == buildIndex) return new Scene(h);
            return new Scene(0);
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Scenes.RequestLoad(Scenes.Find(sceneBuildIndex), sceneBuildIndex.ToString(), mode, null); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Scenes.RequestLoad(Scenes.Find(sceneName), sceneName, mode, null); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            return Scenes.RequestLoad(Scenes.Find(sceneBuildIndex), sceneBuildIndex.ToString(), mode, op) ? op : null;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            return Scenes.RequestLoad(Scenes.Find(sceneName), sceneName, mode, op) ? op : null;
        }

        /// <summary>
        /// Here the scene is unloaded at once, and the returned operation is already done. Unity
        /// unloads over the following frames and does not support unloading the last loaded scene,
        /// a check this stub lacks.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            Scenes.Unload(scene.handle);
            op.SetDone();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex)); }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

        /// <summary>
        /// Returns quietly here for a null object, a scene that is not loaded or an object that is
        /// not a root. Unity's MoveGameObjectToScene reports an error in these cases.
        /// </summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null || !scene.isLoaded || go.transform.parent != null) return;
            Scenes.Roots(go.m_SceneHandle).Remove(go.transform);
            go.m_SceneHandle = scene.handle;
            Scenes.Roots(scene.handle).Add(go.transform);
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    // The registered scene list, the loaded scenes and their root objects.
    internal static class Scenes
    {
        internal sealed class Definition
        {
            public int buildIndex;
            public string name;
            // Root objects: a name and the components it carries, in order.
            public readonly List<KeyValuePair<string, Type[]>> objects = new List<KeyValuePair<string, Type[]>>();
            // Saved references: an object's field and the objects it names (EngineHost.LinkInScene).
            public readonly List<Engine.Link> links = new List<Engine.Link>();
        }

        internal sealed class Info
        {
            public int handle;
            public int buildIndex;
            public string name;
            public string path;
            public bool isLoaded;
        }

        sealed class PendingLoad
        {
            public Definition def;
            public LoadSceneMode mode;
            public AsyncOperation op;
            public int frame;
        }

        internal const int DontDestroyOnLoadHandle = -1;

        static readonly List<Definition> s_Definitions = new List<Definition>();
        static readonly Dictionary<int, Info> s_Infos = new Dictionary<int, Info>();
        static readonly Dictionary<int, List<Transform>> s_Roots = new Dictionary<int, List<Transform>>();
        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        static int s_NextHandle;

        internal static int ActiveHandle;

        static Scenes() { Reset(); }

        internal static void Reset()
        {
            s_Infos.Clear();
            s_Roots.Clear();
            s_Pending.Clear();
            s_NextHandle = 1;
            s_Infos[DontDestroyOnLoadHandle] = new Info { handle = DontDestroyOnLoadHandle, buildIndex = -1, name = "DontDestroyOnLoad", path = "", isLoaded = true };
            // Before the start loads a scene, objects go to an empty untitled scene.
            ActiveHandle = NewScene(-1, "", "").handle;
        }

        internal static void ClearDefinitions() { s_Definitions.Clear(); }

        internal static void Register(int buildIndex, string name, Type[] entries)
        {
            s_Definitions.RemoveAll(d => d.buildIndex == buildIndex);
            var def = new Definition { buildIndex = buildIndex, name = name };
            if (entries != null)
                foreach (Type t in entries) def.objects.Add(new KeyValuePair<string, Type[]>(t.Name, new[] { t }));
            s_Definitions.Add(def);
        }

        internal static void AddObject(int buildIndex, string objectName, Type[] components)
        {
            Definition def = Find(buildIndex);
            if (def == null) throw new ArgumentException("Scene " + buildIndex + " has not been registered.");
            def.objects.Add(new KeyValuePair<string, Type[]>(objectName, components ?? new Type[0]));
        }

        internal static void AddLink(int buildIndex, Engine.Link link)
        {
            Definition def = Find(buildIndex);
            if (def == null) throw new ArgumentException("Scene " + buildIndex + " has not been registered.");
            def.links.Add(link);
        }

        internal static int DefinitionCount { get { return s_Definitions.Count; } }

        internal static Definition Find(int buildIndex)
        {
            foreach (Definition d in s_Definitions) if (d.buildIndex == buildIndex) return d;
            return null;
        }

        internal static Definition Find(string name)
        {
            foreach (Definition d in s_Definitions)
                if (d.name == name || ScenePath(d) == name) return d;
            return null;
        }

        /// <summary>
        /// Every scene gets this fixed path built from its name, so Scene.path and Find(string) use
        /// it. In Unity the path is where the scene asset really sits in the project.
        /// </summary>
        static string ScenePath(Definition d) { return "Assets/Scenes/" + d.name + ".unity"; }

        static Info NewScene(int buildIndex, string name, string path)
        {
            var info = new Info { handle = s_NextHandle++, buildIndex = buildIndex, name = name, path = path, isLoaded = true };
            s_Infos[info.handle] = info;
            return info;
        }

        internal static Info Get(int handle)
        {
            Info i;
            return s_Infos.TryGetValue(handle, out i) ? i : null;
        }

        internal static List<Transform> Roots(int handle)
        {
            List<Transform> list;
            if (!s_Roots.TryGetValue(handle, out list))
            {
                list = new List<Transform>();
                s_Roots[handle] = list;
            }
            return list;
        }

        internal static List<int> LoadedHandles()
        {
            var list = new List<int>();
            foreach (Info i in s_Infos.Values)
                if (i.isLoaded && i.handle > 0) list.Add(i.handle);
            list.Sort();
            return list;
        }

        internal static bool RequestLoad(Definition def, string asked, LoadSceneMode mode, AsyncOperation op)
        {
            if (def == null)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
                return false;
            }
            if (op != null) op.SetProgress(0f);
            s_Pending.Add(new PendingLoad { def = def, mode = mode, op = op, frame = Time.frameCount });
            return true;
        }

        // Runs at the end of a frame: performs the loads asked for (an async one once its activation is allowed).
        internal static void ProcessPending()
        {
            while (s_Pending.Count > 0)
            {
                PendingLoad p = s_Pending[0];
                if (p.op != null)
                {
                    p.op.SetProgress(0.9f);
                    if (!p.op.allowSceneActivation) return;
                }
                s_Pending.RemoveAt(0);
                Load(p.def, p.mode);
                if (p.op != null) p.op.SetDone();
            }
        }

        internal static void LoadNow(int buildIndex)
        {
            Definition def = Find(buildIndex);
            if (def == null) throw new ArgumentException("Scene " + buildIndex + " has not been registered.");
            Load(def, LoadSceneMode.Single);
        }

        internal static void Unload(int handle)
        {
            Info info = Get(handle);
            if (info == null || !info.isLoaded || handle <= 0) return;
            foreach (Transform t in Roots(handle).ToArray())
                if (!t.m_Destroyed) Engine.DestroyNow(t.gameObject);
            info.isLoaded = false;
            s_Roots.Remove(handle);
            SceneManager.RaiseSceneUnloaded(new Scene(handle));
        }

        static Transform FindBuilt(List<GameObject> roots, string path)
        {
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in roots)
                if (go.name == rootName) return slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
            return null;
        }

        static void Load(Definition def, LoadSceneMode mode)
        {
            Scene oldActive = new Scene(ActiveHandle);
            if (mode == LoadSceneMode.Single)
            {
                foreach (int h in LoadedHandles()) Unload(h);
                Engine.ProcessPendingDestroys(false);
            }
            Info info = NewScene(def.buildIndex, def.name, ScenePath(def));
            if (mode == LoadSceneMode.Single) ActiveHandle = info.handle;

            // Build every entry first (as a prefab would be), then activate them all at once: every object of the
            // scene is active before the first Awake, then Awake and OnEnable run per object in order, Start before
            // the first Update.
            // An object named by a path ("Canvas/LoginBoard") goes under the object at that path built before it
            // (a root, then its children by name), as in a scene's hierarchy. Where one of the path's objects
            // already holds a child of that name (the blank made for a field), that child is moved there instead.
            // A field of the game's own type on a UI object refers to the scene's one entry of that type, registered
            // before it (Engine.SceneEntry).
            var roots = new List<GameObject>();
            Engine.s_SceneEntries = new List<Component>();
            Engine.s_SceneTypes = new List<Type>();
            foreach (KeyValuePair<string, Type[]> o in def.objects) Engine.s_SceneTypes.AddRange(o.Value);
            try
            {
                foreach (KeyValuePair<string, Type[]> o in def.objects)
                {
                    int slash = o.Key.LastIndexOf('/');
                    Transform parent = slash < 0 ? null : FindBuilt(roots, o.Key.Substring(0, slash));
                    if (slash >= 0 && parent == null) throw new ArgumentException("Scene " + def.buildIndex + ": no object '" + o.Key.Substring(0, slash) + "' to hold '" + o.Key + "'.");
                    string name = o.Key.Substring(slash + 1);
                    Transform made = null;
                    for (Transform a = parent; a != null && made == null; a = a.parent) made = a.Find(name);
                    if (made != null)
                    {
                        Engine.Reparent(made, parent);
                        foreach (Type t in o.Value)
                        {
                            if (made.gameObject.GetComponent(t) != null) continue;
                            Component c = Engine.AddComponent(made.gameObject, t);
                            if (c != null) Engine.FillWidgetFields(c, 0, new List<Type>());
                        }
                        foreach (Type t in o.Value) Engine.s_SceneEntries.Add(made.gameObject.GetComponent(t));
                        continue;
                    }
                    GameObject go = Engine.BuildBlank(name, o.Value, parent is RectTransform);
                    foreach (Type t in o.Value) Engine.s_SceneEntries.Add(go.GetComponent(t));
                    Engine.PlaceInScene(go, info.handle);
                    if (parent == null) roots.Add(go);
                    else Engine.Reparent(go.m_Transform, parent);
                }
            }
            finally { Engine.s_SceneEntries = null; }
            foreach (Engine.Link link in def.links) link.Set(path => FindBuilt(roots, path), "Scene " + def.buildIndex);
            Engine.UpdateActivation(roots);

            if (mode == LoadSceneMode.Single && oldActive.handle != info.handle)
                SceneManager.RaiseActiveSceneChanged(oldActive, new Scene(info.handle));
            SceneManager.RaiseSceneLoaded(new Scene(info.handle), mode);
        }
    }
}
