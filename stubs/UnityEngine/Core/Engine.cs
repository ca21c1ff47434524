// Stand-in for the Unity engine: the runtime behind the object model (object registry, activation and the
// MonoBehaviour messages, Destroy, Instantiate, SendMessage, scenes, the frame loop). Driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        // Of those, in the same order: the ones not started yet, and the ones whose type has each frame message.
        static readonly List<MonoBehaviour> s_Unstarted = new List<MonoBehaviour>();
        static readonly Dictionary<string, List<MonoBehaviour>> s_WithMessage = new Dictionary<string, List<MonoBehaviour>>
        {
            { "FixedUpdate", new List<MonoBehaviour>() }, { "Update", new List<MonoBehaviour>() }, { "LateUpdate", new List<MonoBehaviour>() },
        };
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static int s_FixedStepCount;
        internal static bool s_InEndOfFrame;

        // ---------------------------------------------------------------- registry

        internal static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed) MarkDestroyed(go);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Unstarted.Clear();
            foreach (List<MonoBehaviour> l in s_WithMessage.Values) l.Clear();
            s_PendingDestroy.Clear();
            s_FixedStepCount = 0;
            s_InEndOfFrame = false;
            Coroutines.Clear();
            Invoker.Clear();
            Scenes.Reset();
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_GameObjects.Add(go);
            if (go.m_IsAsset) go.m_SceneHandle = 0;
            else
            {
                go.m_SceneHandle = Scenes.ActiveHandle;
                go.m_ActiveInHierarchyState = true;
            }
            Scenes.Roots(go.m_SceneHandle).Add(go.m_Transform);
            Changed();
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                GameObject go = s_GameObjects[i];
                if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
            }
        }

        internal static List<MonoBehaviour> Behaviours { get { return s_Behaviours; } }
        internal static List<MonoBehaviour> Unstarted { get { return s_Unstarted; } }
        internal static List<MonoBehaviour> WithMessage(string name) { return s_WithMessage[name]; }

        static void AddBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
            s_Unstarted.Add(mb);
            foreach (KeyValuePair<string, List<MonoBehaviour>> p in s_WithMessage)
                if (HasMessage(mb.GetType(), p.Key)) p.Value.Add(mb);
        }

        // What FindObjectsOfType found for a type, until an object, component, activation or destruction changes.
        static readonly Dictionary<Type, Object[]> s_Found = new Dictionary<Type, Object[]>();

        static int s_Changes, s_Compacted;

        static void Changed()
        {
            s_Found.Clear();
            s_Changes++;
        }

        internal static T[] ToArray<T>(Component[] components)
        {
            T[] result = new T[components.Length];
            for (int i = 0; i < components.Length; i++) result[i] = (T)(object)components[i];
            return result;
        }

        // ---------------------------------------------------------------- components

        internal static Component CreateComponent(Type type, GameObject go)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null) throw new UnityException("Cannot create a component of type " + type.FullName + ": it has no parameterless constructor.");
            Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
            c.m_GameObject = go;
            try
            {
                ctor.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return c;
        }

        internal static Component AddComponent(GameObject go, Type componentType)
        {
            if (componentType == null) throw new ArgumentNullException("componentType");
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (!typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent asking for \"" + componentType.Name + "\" which is not a Unity engine type.");
                return null;
            }
            if (componentType.IsAbstract || componentType.IsInterface || componentType.ContainsGenericParameters)
            {
                Debug.LogError("Cannot add component of type '" + componentType.Name + "' because it is abstract.");
                return null;
            }
            if (componentType == typeof(Transform)) return go.m_Transform;
            if (componentType == typeof(RectTransform)) return MakeRectTransform(go);

            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                foreach (Component existing in go.m_Components)
                    if (!existing.m_Destroyed && existing.GetType() == componentType)
                    {
                        Debug.LogWarning("Can't add component '" + componentType.Name + "' to " + go.name + " because such a component is already added to the game object!");
                        return null;
                    }
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t == null || go.GetComponent(t) != null) continue;
                    if (t.IsAbstract) continue;
                    AddComponent(go, t);
                }
            }

            Component c = CreateComponent(componentType, go);
            go.m_Components.Add(c);
            Changed();
            if (c is MonoBehaviour mb)
            {
                AddBehaviour(mb);
                Sync(mb);
            }
            return c;
        }

        internal static RectTransform MakeRectTransform(GameObject go)
        {
            if (go.m_Transform is RectTransform rt) return rt;
            Transform old = go.m_Transform;
            rt = (RectTransform)CreateComponent(typeof(RectTransform), go);
            rt.m_Parent = old.m_Parent;
            List<Transform> siblings = Siblings(old);
            int index = siblings.IndexOf(old);
            if (index >= 0) siblings[index] = rt;
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            rt.TakeOver(old);
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            Changed();
            return rt;
        }

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_MethodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // Every instance method of that name on the type and its bases below MonoBehaviour, most derived first.
        internal static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_MethodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_MethodCache[type] = byName;
            }
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(InstanceAll))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
                    bool overridden = false;
                    foreach (MethodInfo seen in list)
                        if (seen.GetBaseDefinition() == m.GetBaseDefinition() && m.IsVirtual) { overridden = true; break; }
                    if (!overridden) list.Add(m);
                }
            }
            found = list.ToArray();
            byName[name] = found;
            return found;
        }

        static readonly Dictionary<(Type, string), MethodInfo> s_MessageCache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Message(Type type, string name)
        {
            MethodInfo found;
            if (s_MessageCache.TryGetValue((type, name), out found)) return found;
            foreach (MethodInfo m in Methods(type, name))
                if (m.GetParameters().Length == 0) { found = m; break; }
            s_MessageCache[(type, name)] = found;
            return found;
        }

        static MethodInfo Message1(Type type, string name, Type argType)
        {
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) return m;
            }
            return null;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target as Object);
                return null;
            }
        }

        // Calls a parameterless message such as "Update"; returns false when the type has none.
        internal static bool CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) return false;
            object result = Call(mb, m, null);
            // Any parameterless message that returns an IEnumerator is started as a coroutine
            // here, Awake and Update included. Unity starts Start and some event messages as
            // coroutines but refuses Update, LateUpdate and FixedUpdate with a script error.
            if (result is IEnumerator routine && mb && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
            return true;
        }

        internal static void CallMessage(MonoBehaviour mb, string name, bool arg)
        {
            MethodInfo m = Message1(mb.GetType(), name, typeof(bool));
            if (m != null) Call(mb, m, new object[] { arg });
            else CallMessage(mb, name);
        }

        internal static bool HasMessage(Type type, string name) { return Message(type, name) != null; }

        internal static bool SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour mb)) continue;
                MethodInfo target = null;
                object[] args = null;
                MethodInfo zero = null;
                foreach (MethodInfo m in Methods(mb.GetType(), methodName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && target == null)
                    {
                        Type pt = ps[0].ParameterType;
                        if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))
                        {
                            target = m;
                            args = new object[] { value };
                        }
                    }
                    else if (ps.Length == 0 && zero == null) zero = m;
                }
                if (target == null || (value == null && zero != null)) { if (zero != null) { target = zero; args = null; } }
                if (target == null) continue;
                received = true;
                // As in Unity, a method that is a coroutine starts as one.
                if (Call(mb, target, args) is IEnumerator routine && mb && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            return received;
        }

        internal static IEnumerator CallCoroutineMethod(MonoBehaviour mb, string methodName, object value)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) return (IEnumerator)Call(mb, m, null);
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    return (IEnumerator)Call(mb, m, new[] { value });
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        internal static bool InvokeByName(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = Message(mb.GetType(), methodName);
            if (m == null) return false;
            object result = Call(mb, m, null);
            if (result is IEnumerator routine && mb && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
            return true;
        }

        // ---------------------------------------------------------------- activation

        // Brings a behaviour's Awake / OnEnable / OnDisable state in line with its object and enabled flag.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            GameObject go = mb.m_GameObject;
            if (go.activeInHierarchy)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    CallMessage(mb, "Awake");
                    if (mb.m_Destroyed || !go.activeInHierarchy) return;
                }
                if (mb.m_Enabled && !mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = true;
                    CallMessage(mb, "OnEnable");
                }
                else if (!mb.m_Enabled && mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    CallMessage(mb, "OnDisable");
                }
            }
            else if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                CallMessage(mb, "OnDisable");
            }
        }

        internal static void BehaviourEnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb) Sync(mb);
        }

        // Recomputes activeInHierarchy below go and sends Awake/OnEnable or OnDisable where it changed.
        internal static void UpdateActivation(GameObject go) { UpdateActivation(new[] { go }); }

        // The same for several hierarchies at once (a scene being loaded): every object's state is set first, then
        // the messages run in order, so that an Awake finds the objects that come after its own.
        internal static void UpdateActivation(IEnumerable<GameObject> roots)
        {
            var changed = new List<GameObject>();
            foreach (GameObject go in roots)
            {
                if (go.m_Destroyed) continue;
                Transform parent = go.m_Transform.m_Parent;
                bool parentActive = parent == null || parent.gameObject.m_ActiveInHierarchyState;
                Recompute(go, parentActive, changed);
            }
            foreach (GameObject g in changed)
            {
                if (g.m_Destroyed) continue;
                bool active = g.m_ActiveInHierarchyState;
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    if (g.m_ActiveInHierarchyState != active) break;
                    Sync(mb);
                    if (!active)
                    {
                        Coroutines.StopAll(mb);
                    }
                }
            }
        }

        static void Recompute(GameObject go, bool parentActive, List<GameObject> changed)
        {
            bool state = !go.m_IsAsset && go.m_ActiveSelf && parentActive;
            if (state != go.m_ActiveInHierarchyState)
            {
                go.m_ActiveInHierarchyState = state;
                changed.Add(go);
                Changed();
            }
            foreach (Transform child in go.m_Transform.m_Children)
                Recompute(child.gameObject, state, changed);
        }

        // ---------------------------------------------------------------- hierarchy

        internal static List<Transform> Siblings(Transform t)
        {
            if (t.m_Parent != null) return t.m_Parent.m_Children;
            return Scenes.Roots(t.gameObject.m_SceneHandle);
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            GameObject go = t.gameObject;
            int sceneHandle = t.root.gameObject.m_SceneHandle;
            Siblings(t).Remove(t);
            Transform oldParent = t.m_Parent;
            t.m_Parent = newParent;
            if (newParent == null)
            {
                go.m_SceneHandle = sceneHandle;
                Scenes.Roots(sceneHandle).Add(t);
            }
            else
            {
                newParent.m_Children.Add(t);
                bool asset = newParent.gameObject.m_IsAsset;
                if (asset != go.m_IsAsset) SetAsset(go, asset);
            }
            if (oldParent != null) oldParent.ChildrenChanged();
            if (newParent != null) newParent.ChildrenChanged();
            UpdateActivation(go);
        }

        static void SetAsset(GameObject go, bool asset)
        {
            go.m_IsAsset = asset;
            Changed();
            foreach (Transform child in go.m_Transform.m_Children) SetAsset(child.gameObject, asset);
        }

        // Moves a finished asset-built hierarchy (a scene entry, or a clone) into the active scene and activates it.
        internal static void PlaceInScene(GameObject root, int sceneHandle)
        {
            Scenes.Roots(root.m_SceneHandle).Remove(root.m_Transform);
            root.m_SceneHandle = sceneHandle;
            SetAsset(root, false);
            if (root.m_Transform.m_Parent == null) Scenes.Roots(sceneHandle).Add(root.m_Transform);
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in LiveGameObjects())
                    if (go.activeInHierarchy && go.name == name) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in LiveGameObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.name != parts[i]) { ok = false; break; }
                }
                if (ok && (!rooted || t.m_Parent == null)) return go;
            }
            return null;
        }

        internal static Object[] FindObjectsOfType(Type type, bool firstOnly)
        {
            Object[] found;
            if (!s_Found.TryGetValue(type, out found))
            {
                found = Scan(type, firstOnly);
                if (firstOnly) return found;
                s_Found[type] = found;
            }
            return firstOnly && found.Length > 1 ? new[] { found[0] } : (Object[])found.Clone();
        }

        static Object[] Scan(Type type, bool firstOnly)
        {
            var list = new List<Object>();
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (GameObject go in LiveGameObjects())
                    if (go.activeInHierarchy) { list.Add(go); if (firstOnly) return list.ToArray(); }
                if (type == typeof(GameObject)) return list.ToArray();
            }
            foreach (GameObject go in LiveGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                    list.Add(c);
                    if (firstOnly) return list.ToArray();
                }
            }
            return list.ToArray();
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go && go.m_IsAsset && go.m_Transform.m_Parent == null && Resources.IsCachedAsset(go))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, t)));
        }

        /// <summary>
        /// Unlike Destroy, this does not refuse an asset. Unity's DestroyImmediate refuses to
        /// destroy an asset unless allowDestroyingAssets is passed as true.
        /// </summary>
        internal static void DestroyImmediate(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            DestroyNow(obj);
        }

        internal static void ProcessPendingDestroys(bool all)
        {
            if (s_PendingDestroy.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < s_PendingDestroy.Count; i++)
            {
                if (all || s_PendingDestroy[i].Value <= Time.time)
                {
                    due.Add(s_PendingDestroy[i].Key);
                    s_PendingDestroy.RemoveAt(i);
                    i--;
                }
            }
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            // Leave the hierarchy first, so the parent no longer lists it.
            if (go.m_Transform.m_Parent != null)
            {
                Transform p = go.m_Transform.m_Parent;
                p.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                p.ChildrenChanged();
            }
            else Scenes.Roots(go.m_SceneHandle).Remove(go.m_Transform);
            foreach (GameObject g in all) g.m_ActiveInHierarchyState = false;
            Changed();
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_OnEnableCalled)
                    {
                        mb.m_OnEnableCalled = false;
                        CallMessage(mb, "OnDisable");
                    }
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken)
                        CallMessage(mb, "OnDestroy");
            foreach (GameObject g in all) MarkDestroyed(g);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.gameObject, all);
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (Component c in g.m_Components)
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    Invoker.Cancel(mb, null);
                }
                c.m_Destroyed = true;
            }
            g.m_Destroyed = true;
            g.m_ActiveInHierarchyState = false;
            Changed();
        }

        static void DestroyComponent(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    CallMessage(mb, "OnDisable");
                }
                if (mb.m_Awoken && !mb.m_Destroyed) CallMessage(mb, "OnDestroy");
                Coroutines.StopAll(mb);
                Invoker.Cancel(mb, null);
            }
            c.m_Destroyed = true;
            if (go != null) go.m_Components.Remove(c);
            Changed();
        }

        // Drops destroyed entries from the registries.
        internal static void Compact()
        {
            if (s_Compacted == s_Changes) return;   // nothing destroyed since (a started behaviour may wait in s_Unstarted)
            s_Compacted = s_Changes;
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Unstarted.RemoveAll(b => b.m_Destroyed || b.m_Started);
            foreach (List<MonoBehaviour> l in s_WithMessage.Values) l.RemoveAll(b => b.m_Destroyed);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            if (ReferenceEquals(target, null)) throw new ArgumentNullException("target", "The Object you want to keep is null.");
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.m_Transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            if (go.m_IsAsset) return;
            Scenes.Roots(go.m_SceneHandle).Remove(go.m_Transform);
            go.m_SceneHandle = Scenes.DontDestroyOnLoadHandle;
            Scenes.Roots(go.m_SceneHandle).Add(go.m_Transform);
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);

            Transform rt = root.m_Transform;
            Transform st = source.m_Transform;
            Vector3 worldPos = st.position;
            Quaternion worldRot = st.rotation;
            if (parent != null && !parent.m_Destroyed)
            {
                PlaceInScene(root, parent.root.gameObject.m_SceneHandle);
                Scenes.Roots(root.m_SceneHandle).Remove(rt);
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (parent.gameObject.m_IsAsset) SetAsset(root, true);
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
                else if (worldSpace) { rt.position = worldPos; rt.rotation = worldRot; }
                parent.ChildrenChanged();
            }
            else
            {
                PlaceInScene(root, Scenes.ActiveHandle);
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            }
            UpdateActivation(root);
            Object result;
            return map.TryGetValue(original, out result) ? result : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            go.isStatic = src.isStatic;
            map[src] = go;
            Transform st = src.m_Transform;
            if (st is RectTransform srt)
            {
                RectTransform crt = MakeRectTransform(go);
                crt.CopyRectFrom(srt);
            }
            Transform ct = go.m_Transform;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            map[st] = ct;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component clone = CreateComponent(c.GetType(), go);
                go.m_Components.Add(clone);
                if (c is Behaviour b) ((Behaviour)clone).m_Enabled = b.m_Enabled;
                if (clone is MonoBehaviour mb) AddBehaviour(mb);
                map[c] = clone;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                Scenes.Roots(childClone.m_SceneHandle).Remove(childClone.m_Transform);
                childClone.m_Transform.m_Parent = ct;
                ct.m_Children.Add(childClone.m_Transform);
            }
            return go;
        }

        // ---- field copying (what Unity's serialization would carry over to a clone) ----

        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_EngineAssembly = typeof(Engine).Assembly;

        static bool IsCoreBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object);
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
            if (f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static FieldInfo[] FieldsToCopy(Type type)
        {
            FieldInfo[] fields;
            if (s_CopyFields.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
            {
                bool engineType = t.Assembly == s_EngineAssembly;
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsInitOnly) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (engineType || IsSerializedField(f)) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_CopyFields[type] = fields;
            return fields;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsToCopy(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map, 0);
                if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null string or a null [Serializable] plain object stays null in the clone. Unity's
            // serializer gives such a field "" or a new instance.
            if (v == null) return null;
            if (v is Object uo)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type type = v.GetType();
            // A struct is copied as it stands, so the UnityEngine.Object references inside it
            // still point into the original hierarchy. Unity remaps references held in a
            // serializable struct to the clone's objects, as it does for plain fields.
            if (type.IsValueType || v is string) return v;
            if (v is Delegate) return Skip;
            if (v is Array arr)
            {
                Type et = type.GetElementType();
                // A multidimensional array is cloned shallowly here. Unity does not serialize such
                // arrays, so its clone keeps the value the field gets on construction.
                if (arr.Rank != 1) return arr.Clone();
                Array copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e = CopyValue(arr.GetValue(i), map, depth + 1);
                    copy.SetValue(ReferenceEquals(e, Skip) ? arr.GetValue(i) : e, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    object e = CopyValue(item, map, depth + 1);
                    list.Add(ReferenceEquals(e, Skip) ? item : e);
                }
                return list;
            }
            if (type.Assembly == typeof(object).Assembly || type.Namespace != null && type.Namespace.StartsWith("System")) return Skip;
            if (type.IsSerializable)
            {
                // Nesting past depth 7 is cut to null here. Unity's serializer goes down 10
                // levels, the limit that MaxSerializedDepth uses below.
                if (depth > 7) return null;
                object copy;
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(InstanceAll))
                    {
                        if (!IsSerializedField(f) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        object e = CopyValue(f.GetValue(v), map, depth + 1);
                        if (!ReferenceEquals(e, Skip)) f.SetValue(copy, e);
                    }
                return copy;
            }
            if (type.Assembly == s_EngineAssembly) return Skip;
            // An instance of a class without [Serializable] is shared by the original and the
            // clone. Unity does not serialize such a field, so its clone keeps the value the field
            // gets on construction.
            return v;
        }

        // ---------------------------------------------------------------- placeholders and scene entries

        // Fills the null serialized reference fields that a prefab or scene would have set with blank children, and
        // gives every other serialized field the value that Unity's deserialiser gives it (Deserialized); a renderer
        // gets a blank default material.
        internal static void FillWidgetFields(Component c, int depth, List<Type> chain)
        {
            // A renderer of the art holds a material (Unity's default one where the art names none).
            if (c is Renderer r && r.sharedMaterials.Length == 0) r.sharedMaterial = new Material((Shader)null) { name = "Default-Material" };
            Type type = c.GetType();
            chain.Add(type);
            for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
            {
                if (t.Assembly == s_EngineAssembly) continue;
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                {
                    if (!IsSerializedField(f)) continue;
                    Type ft = f.FieldType;
                    object current = f.GetValue(c);
                    if (HasBlankEntries(ft, c, depth, chain) && !f.IsDefined(typeof(HideInInspector), false))
                    {
                        f.SetValue(c, BlankEntries(c.gameObject, type, f, (Array)current, depth, chain));
                        continue;
                    }
                    if (!IsWidgetType(ft))
                    {
                        object value = Deserialized(current, ft, 0);
                        if (!ReferenceEquals(value, current) || IsSerializablePlain(ft)) f.SetValue(c, value);
                        continue;
                    }
                    if (f.IsDefined(typeof(HideInInspector), false)) continue;
                    if (current is Object o && o) continue;
                    bool blanks;
                    if (Resources.GivenSize(type, f.Name, out blanks) == 0) continue;
                    if (ft != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(ft) && (ft.IsAbstract || chain.Contains(ft))) continue;
                    // The game's own components are a prefab's sub-widgets only on a UI object (boards, panels, list
                    // items); elsewhere (a 3D scene's ball, teams, players) they are run-time references left empty.
                    Component entry = SceneEntry(c, ft);
                    if (entry != null)
                    {
                        f.SetValue(c, entry);
                        continue;
                    }
                    if (IsOwnType(ft) && (depth >= MaxFillDepth || !(c.gameObject.m_Transform is RectTransform))) continue;
                    object made = Blank(c.gameObject, f.Name, ShapedType(type, f.Name, ft), depth, chain);
                    if (made != null) f.SetValue(c, made);
                }
            }
            chain.RemoveAt(chain.Count - 1);
        }

        // While a scene is built: the component types of all its entries, and the components of its entries built so
        // far. A field of the game's own component type on a UI object refers to the scene's one entry of that very
        // type (none where the scene registers several), as a scene's references do.
        internal static List<Type> s_SceneTypes;
        internal static List<Component> s_SceneEntries;

        static Component SceneEntry(Component owner, Type t)
        {
            if (s_SceneEntries == null || !IsOwnType(t) || !(owner.gameObject.m_Transform is RectTransform)) return null;
            if (s_SceneTypes.FindAll(x => x == t).Count != 1) return null;
            foreach (Component e in s_SceneEntries)
                if (e && e.GetType() == t) return e;
            return null;
        }

        // The type of a field's blank (of an array's entry: named after the field and the index): where the shape that
        // the start gave the owner's type (or a base type) names that object with a subtype of the field's type (a tab
        // of a given kind), that subtype; else the field's type.
        static Type ShapedType(Type owner, string name, Type ft)
        {
            List<KeyValuePair<string, Type[]>> shape = Resources.TypeShape(owner);
            if (shape != null)
                foreach (KeyValuePair<string, Type[]> o in shape)
                    if (o.Key == name)
                        foreach (Type t in o.Value)
                            if (t != ft && ft.IsAssignableFrom(t)) return t;
            return ft;
        }

        static bool IsOwnType(Type t) { return t.Assembly != s_EngineAssembly && typeof(MonoBehaviour).IsAssignableFrom(t); }

        // A blank for a widget field or array entry, under parent: a child object named after it carrying the
        // component, furnished as Unity's default widget is; one of the game's own components is filled in turn,
        // and where the start gave its type's name (or a base type's) a shape, as a nested prefab, the object
        // carries that shape's components first and holds its objects. Or a blank asset.
        static object Blank(GameObject parent, string name, Type ft, int depth, List<Type> chain)
        {
            if (!IsWidgetType(ft)) return BlankAsset(ft, name);
            GameObject child = NewChild(parent, name, ft == typeof(RectTransform));
            if (ft == typeof(GameObject)) return child;
            if (typeof(Transform).IsAssignableFrom(ft)) return child.m_Transform;
            List<KeyValuePair<string, Type[]>> shape = IsOwnType(ft) ? Resources.TypeShape(ft) : null;
            var types = new List<Type>();
            if (shape != null && shape[0].Key.Length == 0) types.AddRange(shape[0].Value);
            if (!types.Contains(ft)) types.Add(ft);
            Component made = null;
            foreach (Type t in types)
            {
                Component added = AddComponent(child, t);
                Furnish(added);
                if (added != null && IsOwnType(t)) FillWidgetFields(added, depth + 1, chain);
                if (t == ft) made = added;
            }
            if (shape != null) Resources.BuildShapeObjects(child, shape);
            return made;
        }

        // What Unity's default widget holds: a button its image and label, an input field the text it shows, a
        // renderer the (blank) materials that the code reaches into (MaterialsReach).
        static void Furnish(Component added)
        {
            var renderer = added as Renderer;
            if (renderer != null && renderer.sharedMaterials.Length == 0)
            {
                var blanks = new Material[MaterialsReach()];
                for (int i = 0; i < blanks.Length; i++) blanks[i] = new Material((Shader)null) { name = added.name + i };
                renderer.sharedMaterials = blanks;
            }
            var button = added as UnityEngine.UI.Button;
            if (button != null)
            {
                if (button.GetComponent<UnityEngine.UI.Graphic>() == null)
                    button.targetGraphic = (UnityEngine.UI.Graphic)AddComponent(added.gameObject, typeof(UnityEngine.UI.Image));
                AddComponent(NewChild(added.gameObject, "Text", true), typeof(UnityEngine.UI.Text));
            }
            var input = added as UnityEngine.UI.InputField;
            if (input != null && input.textComponent == null)
                input.textComponent = (UnityEngine.UI.Text)AddComponent(NewChild(added.gameObject, "Text", true), typeof(UnityEngine.UI.Text));
        }

        // Missing art: a blank asset (Sprite, Material, AudioClip, ...) made with its parameterless constructor.
        static Object BlankAsset(Type type, string name)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null) return null;
            var o = (Object)ctor.Invoke(null);
            o.name = name;
            return o;
        }

        // A serialized array whose entries a prefab holds: strings, engine widgets and assets, and the game's own
        // components where those are filled (on a UI object, not too deep, not a type being filled above).
        static bool HasBlankEntries(Type ft, Component c, int depth, List<Type> chain)
        {
            if (!ft.IsArray || ft.GetArrayRank() != 1) return false;
            Type et = ft.GetElementType();
            if (et == typeof(string)) return true;
            if (!typeof(Object).IsAssignableFrom(et) || et.IsAbstract || et == typeof(Object)) return false;
            if (et.Assembly == s_EngineAssembly) return true;
            return IsOwnType(et) && depth < MaxFillDepth && c.gameObject.m_Transform is RectTransform && !chain.Contains(et);
        }

        // The array grown to as many entries as the owner's code reaches into it (ArrayReach) or the start gives it
        // (SizeInPrefab), its empty entries filled with blanks ("" for a string; a child or asset named after the field
        // and the index) unless the start gives them empty.
        static Array BlankEntries(GameObject parent, Type owner, FieldInfo f, Array current, int depth, List<Type> chain)
        {
            Type et = f.FieldType.GetElementType();
            bool blanks;
            int length = Math.Max(current == null ? 0 : current.Length, Math.Max(ArrayReach(owner, f), Resources.GivenSize(owner, f.Name, out blanks)));
            Array array = current != null && current.Length == length ? current : Array.CreateInstance(et, length);
            if (current != null && array != current) Array.Copy(current, array, current.Length);
            for (int i = 0; i < length && blanks; i++)
            {
                object e = array.GetValue(i);
                if (e is Object o ? (bool)o : e != null) continue;
                array.SetValue(et == typeof(string) ? "" : Blank(parent, f.Name + " (" + i + ")", ShapedType(owner, f.Name + " (" + i + ")", et), depth, chain), i);
            }
            return array;
        }

        // How far a component's code reaches into each array field: one more than the highest constant that a method
        // of its class or a base class (their iterators and lambdas included) pushes right after reading the field.
        // That is the index of x[N] (and of x[N] = ...); x[Random.Range(0, x.Length)] pushes its 0 there, so a
        // random pick gets one entry. Read from the methods' IL once per assembly.
        static readonly Dictionary<Module, Dictionary<Type, Dictionary<int, int>>> s_ArrayReach = new Dictionary<Module, Dictionary<Type, Dictionary<int, int>>>();
        static readonly Dictionary<short, OpCode> s_OpCodes = new Dictionary<short, OpCode>();

        static int ArrayReach(Type owner, FieldInfo f)
        {
            Dictionary<Type, Dictionary<int, int>> byType;
            if (!s_ArrayReach.TryGetValue(f.Module, out byType)) s_ArrayReach[f.Module] = byType = ReadArrayReach(f.Module);
            int reach = 0;
            for (Type t = owner; t != null; t = t.BaseType)
            {
                Dictionary<int, int> fields;
                int n;
                if (byType.TryGetValue(t.IsGenericType ? t.GetGenericTypeDefinition() : t, out fields) && fields.TryGetValue(f.MetadataToken, out n))
                    reach = Math.Max(reach, n);
            }
            return reach;
        }

        static Dictionary<Type, Dictionary<int, int>> ReadArrayReach(Module module)
        {
            if (s_OpCodes.Count == 0)
                foreach (FieldInfo o in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    var op = (OpCode)o.GetValue(null);
                    s_OpCodes[op.Value] = op;
                }
            var byType = new Dictionary<Type, Dictionary<int, int>>();
            Type[] types;
            try { types = module.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in types)
            {
                if (t == null) continue;
                Type top = t;
                while (top.DeclaringType != null) top = top.DeclaringType;
                Dictionary<int, int> reach;
                if (!byType.TryGetValue(top, out reach)) byType[top] = reach = new Dictionary<int, int>();
                var methods = new List<MethodBase>(t.GetMethods(all));
                methods.AddRange(t.GetConstructors(all));
                foreach (MethodBase m in methods)
                {
                    byte[] il;
                    try { il = m.GetMethodBody()?.GetILAsByteArray(); }
                    catch (Exception) { continue; }
                    if (il == null) continue;
                    int field = 0, getter = 0;
                    for (int i = 0; i < il.Length;)
                    {
                        short value = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
                        i += value > 0xFF || value < 0 ? 2 : 1;
                        OpCode op;
                        if (!s_OpCodes.TryGetValue(value, out op)) break;
                        int constant = -1;
                        if (op.Value >= OpCodes.Ldc_I4_0.Value && op.Value <= OpCodes.Ldc_I4_8.Value) constant = op.Value - OpCodes.Ldc_I4_0.Value;
                        else if (op.Value == OpCodes.Ldc_I4_S.Value) constant = (sbyte)il[i];
                        else if (op.Value == OpCodes.Ldc_I4.Value) constant = BitConverter.ToInt32(il, i);
                        int had;
                        if (field != 0 && constant >= 0 && constant < 1024 && (!reach.TryGetValue(field, out had) || had <= constant)) reach[field] = constant + 1;
                        if (getter != 0 && constant >= 0 && constant < 1024) EngineGetterReach(module, getter, t, m, constant);
                        field = op.Value == OpCodes.Ldfld.Value ? FieldToken(module, BitConverter.ToInt32(il, i), t, m) : 0;
                        getter = op.Value == OpCodes.Callvirt.Value || op.Value == OpCodes.Call.Value ? BitConverter.ToInt32(il, i) : 0;
                        i += OperandSize(op, il, i);
                    }
                }
            }
            return byType;
        }

        // How far the game's code reaches into the array that an engine property returns (renderer.materials[N]).
        static readonly Dictionary<string, int> s_GetterReach = new Dictionary<string, int>();

        static void EngineGetterReach(Module module, int token, Type t, MethodBase m, int constant)
        {
            MethodBase getter;
            try { getter = module.ResolveMethod(token, t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null); }
            catch (Exception) { return; }
            if (getter.DeclaringType == null || getter.DeclaringType.Assembly != s_EngineAssembly || !getter.Name.StartsWith("get_")) return;
            string key = getter.DeclaringType.Name + "." + getter.Name.Substring(4);
            int had;
            if (!s_GetterReach.TryGetValue(key, out had) || had <= constant) s_GetterReach[key] = constant + 1;
        }

        // The entries a blank renderer's materials hold: as many as the game's code reaches into a renderer's
        // materials (or shared materials) anywhere.
        static int MaterialsReach()
        {
            if (!s_AllRead) ReadAllArrayReach();
            int n = 0, r;
            foreach (string key in new[] { "Renderer.materials", "Renderer.sharedMaterials", "SkinnedMeshRenderer.materials", "MeshRenderer.materials" })
                if (s_GetterReach.TryGetValue(key, out r)) n = Math.Max(n, r);
            return n;
        }

        // The IL of the game's assemblies (those that hold a MonoBehaviour of their own), read once.
        static bool s_AllRead;

        static void ReadAllArrayReach()
        {
            s_AllRead = true;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == s_EngineAssembly || a.IsDynamic || a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft")) continue;
                if (!a.GetReferencedAssemblies().Any(r => r.Name == s_EngineAssembly.GetName().Name)) continue;
                foreach (Module module in a.GetModules())
                    if (!s_ArrayReach.ContainsKey(module)) s_ArrayReach[module] = ReadArrayReach(module);
            }
        }

        // A field's definition token (a reference to a field of a generic type is resolved to it).
        static int FieldToken(Module module, int token, Type t, MethodBase m)
        {
            if ((token >> 24) == 0x04) return token;
            try { return module.ResolveField(token, t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null).MetadataToken; }
            catch (Exception) { return 0; }
        }

        static int OperandSize(OpCode op, byte[] il, int i)
        {
            switch (op.OperandType)
            {
                case OperandType.InlineNone: return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: return 1;
                case OperandType.InlineVar: return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR: return 8;
                case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, i);
                default: return 4;
            }
        }

        // How deep Unity's serialiser follows plain classes inside plain classes.
        const int MaxSerializedDepth = 10;

        // The value that Unity's deserialiser gives a serialized field (or array or list element) of this type: ""
        // for a null string; an empty array or List<> for a null one whose elements are serializable; for a null
        // [Serializable] plain class a new instance made with its parameterless constructor. The elements of an array
        // or list and the serialized fields of a plain class get the same in turn. Anything else is kept as it is.
        static object Deserialized(object value, Type type, int depth)
        {
            if (type == typeof(string)) return value ?? "";
            if (depth > MaxSerializedDepth) return value;
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                if (type.GetArrayRank() != 1 || !IsSerializableElement(et)) return value;
                var array = (Array)value ?? Array.CreateInstance(et, 0);
                if (et == typeof(string) || IsSerializablePlain(et))
                    for (int i = 0; i < array.Length; i++) array.SetValue(Deserialized(array.GetValue(i), et, depth + 1), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                if (!IsSerializableElement(et)) return value;
                var list = (IList)value ?? (IList)Activator.CreateInstance(type);
                if (et == typeof(string) || IsSerializablePlain(et))
                    for (int i = 0; i < list.Count; i++) list[i] = Deserialized(list[i], et, depth + 1);
                return list;
            }
            if (!IsSerializablePlain(type)) return value;
            if (value == null)
            {
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null) return null;
                try { value = ctor.Invoke(null); }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                    return null;
                }
            }
            for (Type t = value.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                {
                    if (!IsSerializedField(f)) continue;
                    object current = f.GetValue(value);
                    object v = Deserialized(current, f.FieldType, depth + 1);
                    if (!ReferenceEquals(v, current) || IsSerializablePlain(f.FieldType)) f.SetValue(value, v);
                }
            return value;
        }

        // A [Serializable] class or struct that Unity serialises by value: not a UnityEngine.Object, a .NET type, an
        // engine struct, a generic, abstract or delegate type.
        static bool IsSerializablePlain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t.IsInterface || t.IsAbstract || t.IsGenericType || t.IsArray) return false;
            if (!t.IsSerializable || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(object).Assembly || t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return !(t.IsValueType && t.Assembly == s_EngineAssembly);
        }

        // A type whose arrays and lists Unity serialises (not an array or list itself).
        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Assembly == s_EngineAssembly) return true;
            return IsSerializablePlain(t);
        }

        internal const int MaxFillDepth = 3;

        static bool IsWidgetType(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        static GameObject NewChild(GameObject parent, string name, bool rect)
        {
            var child = new GameObject(name, parent.m_IsAsset);
            if (rect || parent.m_Transform is RectTransform) MakeRectTransform(child);
            Scenes.Roots(child.m_SceneHandle).Remove(child.m_Transform);
            child.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(child.m_Transform);
            child.m_SceneHandle = parent.m_SceneHandle;
            return child;
        }

        // A saved reference, value or call (EngineHost.LinkInScene / LinkInPrefab / SetInScene / CallInPrefab): the
        // field (or, for a value, the property) named Field of a component on the object at Owner, and the objects at
        // Targets that it holds, or the Value; or a persistent call on the event named Field.
        internal sealed class Link
        {
            readonly string owner_, field_;
            readonly string[] targets_;
            readonly object value_;
            readonly bool isValue_;

            internal Link(string owner, string field, string[] targets)
            {
                owner_ = owner;
                field_ = field;
                targets_ = targets ?? new string[0];
            }

            internal Link(string owner, string field, object value) : this(owner, field, (string[])null)
            {
                value_ = value;
                isValue_ = true;
            }

            // A persistent call on the UnityEvent member named field (a button's onClick): method, with the string or
            // int argument if any, on the component of the object at target that has it.
            internal Link(string owner, string field, string target, string method, object argument) : this(owner, field, new[] { target })
            {
                method_ = method;
                value_ = argument;
            }

            readonly string method_;

            void SetCall(Transform owner, Func<string, Transform> find, string where)
            {
                Transform target = find(targets_[0]);
                if (target == null) throw new ArgumentException(where + ": no object '" + targets_[0] + "' to call.");
                Type[] args = value_ == null ? Type.EmptyTypes : new[] { value_.GetType() };
                foreach (Component c in owner.gameObject.m_Components)
                {
                    object e = c.GetType().GetProperty(field_) != null ? c.GetType().GetProperty(field_).GetValue(c) : c.GetType().GetField(field_, InstanceAll)?.GetValue(c);
                    if (!(e is UnityEngine.Events.UnityEventBase ev)) continue;
                    foreach (Component t in target.gameObject.m_Components)
                        if (t.GetType().GetMethod(method_, args) != null)
                        {
                            ev.AddPersistentCall(t, method_, value_);
                            return;
                        }
                    throw new ArgumentException(where + ": '" + targets_[0] + "' has no method '" + method_ + "'.");
                }
                throw new ArgumentException(where + ": '" + owner_ + "' has no event '" + field_ + "'.");
            }

            // Sets the field, finding objects by path with find; where names what is being built, for errors.
            internal void Set(Func<string, Transform> find, string where)
            {
                Transform owner = find(owner_);
                if (owner == null) throw new ArgumentException(where + ": no object '" + owner_ + "' to link.");
                if (method_ != null)
                {
                    SetCall(owner, find, where);
                    return;
                }
                FieldInfo f = null;
                Component holder = null;
                foreach (Component c in owner.gameObject.m_Components)
                    for (Type t = c.GetType(); t != null && f == null && holder == null; t = t.BaseType)
                    {
                        if ((f = t.GetField(field_, InstanceAll)) != null) holder = c;
                        else if (isValue_ && t.GetProperty(field_, InstanceAll) is PropertyInfo p && p.CanWrite)
                        {
                            p.SetValue(c, value_);
                            return;
                        }
                    }
                // A value none of its components holds is the object's own (active: an object the art keeps hidden).
                if (f == null && isValue_ && typeof(GameObject).GetProperty(field_) is PropertyInfo gp && gp.CanWrite)
                {
                    gp.SetValue(owner.gameObject, value_);
                    return;
                }
                if (f == null) throw new ArgumentException(where + ": '" + owner_ + "' has no field '" + field_ + "'.");
                if (isValue_)
                {
                    f.SetValue(holder, value_);
                    return;
                }
                Type ft = f.FieldType;
                bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                Type et = ft.IsArray ? ft.GetElementType() : list ? ft.GetGenericArguments()[0] : ft;
                var values = new List<object>();
                foreach (string path in targets_)
                {
                    Transform t = find(path);
                    if (t == null) throw new ArgumentException(where + ": no object '" + path + "' for " + owner_ + "." + field_ + ".");
                    values.Add(et == typeof(GameObject) ? t.gameObject : typeof(Transform).IsAssignableFrom(et) ? (object)t : t.gameObject.GetComponent(et));
                }
                if (ft.IsArray)
                {
                    Array array = Array.CreateInstance(et, values.Count);
                    for (int i = 0; i < values.Count; i++) array.SetValue(values[i], i);
                    f.SetValue(holder, array);
                }
                else if (list)
                {
                    var items = (IList)Activator.CreateInstance(ft);
                    foreach (object v in values) items.Add(v);
                    f.SetValue(holder, items);
                }
                else f.SetValue(holder, values.Count == 0 ? null : values[0]);
            }
        }

        // Builds a GameObject named after the type that carries it, as a prefab or scene would, without running
        // any message (the object is built as an asset).
        internal static GameObject BuildBlank(string name, Type[] componentTypes, bool rect)
        {
            var go = new GameObject(name, true);
            if (rect) MakeRectTransform(go);
            foreach (Type t in componentTypes)
            {
                if (t == null) continue;
                Component c = AddComponent(go, t);
                Furnish(c);
                if (c != null) FillWidgetFields(c, 0, new List<Type>());
            }
            return go;
        }

        static readonly Dictionary<string, Type> s_TypeByName = new Dictionary<string, Type>();

        // Finds a type by simple (or full) name across the loaded assemblies, the game's before the engine's.
        internal static Type FindTypeByName(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string key = baseType.FullName + ":" + name;
            Type found;
            if (s_TypeByName.TryGetValue(key, out found)) return found;
            var assemblies = new List<Assembly>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == s_EngineAssembly || a.IsDynamic) continue;
                string an = a.GetName().Name;
                if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard") continue;
                assemblies.Add(a);
            }
            assemblies.Add(s_EngineAssembly);
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || t.IsAbstract || t.ContainsGenericParameters || !baseType.IsAssignableFrom(t)) continue;
                    if (TypeNameMatches(t, name)) { found = t; break; }
                }
                if (found != null) break;
            }
            s_TypeByName[key] = found;
            return found;
        }

        internal static bool TypeNameMatches(Type t, string name) { return t.Name == name || t.FullName == name; }
    }
}
