// Stand-in for the Unity engine: EngineHost, the Unity player's part that the start (and a test) plays.
//
// The start registers the scene list, loads scene 0 and runs frames:
//     EngineHost.RegisterScene(0, "Splash", typeof(SplashController));
//     EngineHost.AddToScene(0, "Canvas", typeof(Canvas), typeof(CMUICanvas));
//     ...
//     EngineHost.LoadScene(0);
//     EngineHost.Run();                 // frames until Application.Quit, paced at Application.targetFrameRate
// A test uses RunFrame / RunFrames / RunUntil with a set FrameStep, and Reset between tests.
//
// - RegisterScene(buildIndex, name, entry types): each entry component type becomes a root GameObject named
//   after the type, carrying it; AddToScene adds a root object with several components. A RectTransform is
//   added only where a component requires one ([RequireComponent]) or the object sits under a RectTransform.
//   An object name "A/B" puts B under the object A registered before it (where A or an object above it already
//   holds a B, the blank made for a field of that name, that B is moved under A). LinkInScene sets a reference
//   that the scene's saved data holds (a list of cameras, another root object) to objects of the scene, and
//   SetInScene a value it holds (a collider's size).
//   As with a placeholder prefab, before Awake runs the components that the entry carries get what Unity's
//   deserialiser and the scene would give their serialized fields (public or [SerializeField]; not static,
//   readonly or [NonSerialized]):
//   - a null string becomes ""; a null array or List<> of a serializable element type becomes empty; a null
//     field whose type is a [Serializable] plain class (not a UnityEngine.Object, not a .NET, generic or abstract
//     type) gets a new instance from its parameterless constructor; the serialized fields of those instances and
//     the elements of arrays and lists get the same in turn, 10 levels deep;
//   - a null field (not [HideInInspector]) whose type is GameObject, Transform, RectTransform or an engine
//     Component type is set to a new child object named after the field (carrying that component, furnished as
//     Unity's default widget is: a Button with its Image and a Text label child, an InputField with the Text it
//     shows); where the shape the start gave the owner's type names that object with a subtype of the field's type
//     (a tab of a given kind), the object carries that subtype (so does an array's entry, named after field and index);
//   - an array of strings, engine widgets or assets (Sprite, Material, ...), or of the game's own components
//     where those are filled (below), holds as many entries as the component's code reaches into it: one more
//     than the highest constant index that the code of its class and base classes uses on that field (x[N]; a
//     random pick x[Random.Range(0, x.Length)] counts as index 0), none where it uses none; its empty entries are
//     blanks ("", a child object or a blank asset named after the field and the index); where the code indexes
//     it by a variable only (a tab per shop kind), the start gives its length (SizeInPrefab);
//   - a null field whose type is one of the game's own MonoBehaviours is filled the same way, as the prefab's
//     sub-widget, only on a UI object (one that carries a RectTransform: boards, panels, list items), 3 levels
//     deep, skipping a type already being filled above; on other objects (a 3D scene's ball, teams, players)
//     such run-time references stay null. Where the start gave the type's name (or a base type's name) a prefab
//     shape (RegisterPrefab), the sub-widget is built to that shape, as a nested prefab: its object carries the
//     shape's root components before its own and holds the shape's objects. In a scene, such a field on a UI
//     object refers instead to the scene's entry carrying that very type, where the scene registers exactly one
//     and before it, as a scene's references do (the start lists the object referred to first).
//   Where the start says that the prefab holds none (EmptyInPrefab), a widget field stays null: a reference that
//   the code sets at run time (a list item's board that lists it, a 3D model it loads), which the prefab lacks.
//   AddComponent at run time fills nothing, as in Unity.
//   A scene is loaded as in Unity: all its objects are built and active before any Awake runs (so GameObject.Find
//   in an Awake finds the objects listed after its own), then Awake and OnEnable run object by object in the
//   order registered, and Start before the first Update.
// - RegisterPrefab / AddToPrefab give a prefab that the code loads by path its hierarchy, where the blank
//   placeholder won't do; a path ending in "/" gives every prefab of that folder the shape (prefabs loaded by id);
//   LinkInPrefab sets a reference between its objects, SetInPrefab a value (an object that starts hidden),
//   CallInPrefab a button's saved call.
// - AddAnimatorTransition and SetAnimatorLocomotion give every animator what the art's controllers and clips do:
//   a state entered when a float parameter passes a value, and the root moved by the speeds two parameters hold.
// - One frame (RunFrame): the clock advances by FrameStep (or the measured real time when FrameStep is 0),
//   scaled by Time.timeScale and capped at Time.maximumDeltaTime; then the fixed steps that fit (Start of new
//   behaviours, FixedUpdate, WaitForFixedUpdate), Start of new behaviours, Update, Invoke timers, coroutines
//   (null, WaitForSeconds, CustomYieldInstruction, AsyncOperation, Coroutine), LateUpdate,
//   WaitForEndOfFrame, Destroy, and a scene load asked for during the frame.
// - With a FrameStep set, Time.realtimeSinceStartup follows the simulated clock too.
//
// For the other stand-in parts (same assembly): the internal events AfterFixedUpdate (each fixed step, after
// FixedUpdate: physics), BeforeUpdate (after Start, before Update: input events), AfterUpdate (after Update and
// coroutines, before LateUpdate: animation) and AfterReset (clear your static state) are raised here.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Stopwatch s_Real = Stopwatch.StartNew();
        static double s_LastFrameReal = -1;
        static float s_FrameStep;

        internal static event Action AfterFixedUpdate;
        internal static event Action AfterUpdate;
        internal static event Action BeforeUpdate;
        internal static event Action AfterReset;

        // Seconds of unscaled time per frame; 0 measures real time between frames.
        public static float FrameStep
        {
            get { return s_FrameStep; }
            set
            {
                s_FrameStep = Math.Max(0f, value);
                bool simulated = s_FrameStep > 0f;
                if (simulated && !Time.s_Simulated) Time.s_SimulatedRealtime = Time.Realtime;
                Time.s_Simulated = simulated;
            }
        }

        // Where Application.persistentDataPath (and so the PlayerPrefs file) points.
        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
            set { Application.s_PersistentDataPath = value; PlayerPrefs.Forget(); }
        }

        // The Resources folder (default: AppContext.BaseDirectory/Resources).
        public static string ResourcesPath
        {
            get { return Resources.Root; }
            set { Resources.s_Root = value; Resources.ClearCache(); }
        }

        // Whether Debug.Log writes to the console (Application.logMessageReceived fires either way).
        public static bool LogToConsole
        {
            get { return Debug.s_ToConsole; }
            set { Debug.s_ToConsole = value; }
        }

        public static bool QuitRequested { get { return Application.s_QuitRequested; } }

        public static void RegisterScene(int buildIndex, string name, params Type[] entryComponents)
        {
            Scenes.Register(buildIndex, name, entryComponents);
        }

        // Adds to a registered scene one more root object, named objectName, carrying these components in order
        // (for an object that holds several, such as a Canvas with its manager).
        public static void AddToScene(int buildIndex, string objectName, params Type[] components)
        {
            Scenes.AddObject(buildIndex, objectName, components);
        }

        // Gives the prefab at a Resources path a shape other than the blank placeholder: a root carrying these
        // components (the objects under it follow with AddToPrefab). It is a UI object (RectTransform) unless the
        // components list Transform, as a 3D model's root. A path ending in '/' gives every prefab in that folder
        // the shape (a family of art, as the club borders "Prefabs/Border/").
        public static void RegisterPrefab(string path, params Type[] rootComponents)
        {
            Resources.AddToShape(path, "", rootComponents, true);
        }

        // Adds to a registered prefab an object under its root ("A/B": under its object A) carrying these components.
        public static void AddToPrefab(string path, string objectPath, params Type[] components)
        {
            Resources.AddToShape(path, objectPath, components, false);
        }

        // Gives an array field of a component type (by its name or a base type's, as a prefab shape) the length its
        // prefab has where the code indexes it by a variable only, so that its reach can't be read from the code:
        // that many blanks, or that many empty entries (none: slots that the code fills, as a board's tab panels
        // built on first use).
        public static void SizeInPrefab(string typeName, string field, int length, bool blanks = true)
        {
            Resources.AddSize(typeName, field, length, blanks);
        }

        // Sets a reference that the scene's saved data holds and no code sets: the serialized field named field, of the
        // component on the object at objectPath that declares it, gets the objects at targetPaths (each as the
        // GameObject, Transform or component that the field's type or element type asks for; in order for an array or
        // List<> field), after the scene's objects are built and before the first Awake.
        public static void LinkInScene(int buildIndex, string objectPath, string field, params string[] targetPaths)
        {
            Scenes.AddLink(buildIndex, new Engine.Link(objectPath, field, targetPaths));
        }

        // Sets a value that the scene's saved data holds and no code sets (a ground's size): the field or property
        // named member, of the component on the object at objectPath that has it, before the first Awake.
        public static void SetInScene(int buildIndex, string objectPath, string member, object value)
        {
            Scenes.AddLink(buildIndex, new Engine.Link(objectPath, member, value));
        }

        // The same as LinkInScene for the prefab at a Resources path: paths are under its root ("" is the root itself).
        public static void LinkInPrefab(string path, string objectPath, string field, params string[] targetPaths)
        {
            Resources.AddLink(path, new Engine.Link(objectPath, field, targetPaths));
        }

        // The same as SetInScene for the prefab at a Resources path; a member that none of the object's components has
        // is the object's own ("active": an object of the art that starts hidden).
        public static void SetInPrefab(string path, string objectPath, string member, object value)
        {
            Resources.AddLink(path, new Engine.Link(objectPath, member, value));
        }

        // Gives the UnityEvent named eventName (a Button's onClick) of the object at objectPath in the prefab a call
        // that the prefab's saved data holds: the public method of that name (with the string or int argument, if given;
        // StartCoroutine runs one by name) on the component of the object at targetPath that has it.
        public static void CallInPrefab(string path, string objectPath, string eventName, string targetPath, string method, object argument = null)
        {
            Resources.AddLink(path, new Engine.Link(objectPath, eventName, targetPath, method, argument));
        }

        // A transition of the art's animator controllers that the code waits for: setting the float parameter above the
        // value enters the state ("Layer.State") on the base layer of any animator (once: a state already entered runs on).
        public static void AddAnimatorTransition(string parameter, float above, string state)
        {
            Animator.s_Transitions[Animator.StringToHash(parameter)] = new System.Collections.Generic.KeyValuePair<float, string>(above, state);
        }

        // The locomotion of the art's animation clips: every animator's root moves, each evaluation, by the speeds
        // (per second, forward and sideways in its own frame) that these float parameters hold (Animator.deltaPosition).
        public static void SetAnimatorLocomotion(string forwardSpeed, string lateralSpeed)
        {
            Animator.s_ForwardSpeed = Animator.StringToHash(forwardSpeed);
            Animator.s_LateralSpeed = Animator.StringToHash(lateralSpeed);
            Animator.s_Locomotion = true;
        }

        // Loads a registered scene at once (the start's first scene); in-game loads go through SceneManager.
        public static void LoadScene(int buildIndex)
        {
            Scenes.LoadNow(buildIndex);
            Time.s_LevelLoadTime = Time.s_Time;
        }

        // Leaves a widget field empty in the prefabs of a component type (by its name or a base type's): the code sets
        // it at run time.
        public static void EmptyInPrefab(string typeName, string field)
        {
            Resources.AddSize(typeName, field, 0, false);
        }

        public static void RunFrame()
        {
            AdvanceClock();
            Time.s_FrameCount++;
            FixedSteps();
            Starts();
            Raise(BeforeUpdate);
            Each("Update");
            Invoker.Run();
            Coroutines.Run(Coroutines.Phase.Update);
            Raise(AfterUpdate);
            Each("LateUpdate");
            Canvas.ForceUpdateCanvases();
            Engine.s_InEndOfFrame = true;
            Coroutines.Run(Coroutines.Phase.EndOfFrame);
            Engine.s_InEndOfFrame = false;
            Engine.ProcessPendingDestroys(false);
            int loadedBefore = SceneManager.GetActiveScene().handle;
            Scenes.ProcessPending();
            if (SceneManager.GetActiveScene().handle != loadedBefore) Time.s_LevelLoadTime = Time.s_Time;
            Engine.Compact();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        // Runs frames until the condition holds (checked before each frame); false if maxFrames ran out first.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        // Runs frames until Application.Quit is called, at Application.targetFrameRate (60 when unset), then quits;
        // beforeFrame (the host's input) runs before each frame.
        public static void Run(Action beforeFrame = null)
        {
            while (!Application.s_QuitRequested)
            {
                double start = s_Real.Elapsed.TotalSeconds;
                if (beforeFrame != null) beforeFrame();
                RunFrame();
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                double wait = 1.0 / fps - (s_Real.Elapsed.TotalSeconds - start);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            Quit();
        }

        // What the player does on quitting: OnApplicationQuit, Application.quitting, every object destroyed
        // (OnDisable, OnDestroy), PlayerPrefs saved.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Engine.Behaviours.ToArray())
                if (mb && mb.gameObject.activeInHierarchy) Engine.CallMessage(mb, "OnApplicationQuit");
            Application.RaiseQuitting();
            foreach (int h in Scenes.LoadedHandles()) Scenes.Unload(h);
            Scenes.Unload(Scenes.DontDestroyOnLoadHandle);
            Engine.ProcessPendingDestroys(true);
            Engine.Compact();
            PlayerPrefs.Save();
        }

        // Sends OnApplicationPause(paused) to every active behaviour, as when the player is sent to the background.
        public static void SetApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Engine.Behaviours.ToArray())
                if (mb && mb.gameObject.activeInHierarchy) Engine.CallMessage(mb, "OnApplicationPause", paused);
        }

        // Sends OnApplicationFocus(focused) to every active behaviour.
        public static void SetApplicationFocus(bool focused)
        {
            Application.isFocused = focused;
            foreach (MonoBehaviour mb in Engine.Behaviours.ToArray())
                if (mb && mb.gameObject.activeInHierarchy) Engine.CallMessage(mb, "OnApplicationFocus", focused);
        }

        // Drops every object, scene, timer, cached asset and the clock (no messages are sent): a fresh engine.
        public static void Reset()
        {
            Engine.Reset();
            Scenes.ClearDefinitions();
            Resources.ClearShapes();
            Animator.s_Transitions.Clear();
            Animator.s_Locomotion = false;
            Time.Reset();
            Time.s_Simulated = s_FrameStep > 0f;
            Resources.ClearCache();
            PlayerPrefs.Forget();
            Application.s_QuitRequested = false;
            s_LastFrameReal = -1;
            Raise(AfterReset);
        }

        static void Raise(Action hook)
        {
            if (hook == null) return;
            try { hook(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void AdvanceClock()
        {
            double now = s_Real.Elapsed.TotalSeconds;
            float step;
            if (Time.captureFramerate > 0) step = 1f / Time.captureFramerate;
            else if (s_FrameStep > 0f) step = s_FrameStep;
            else step = s_LastFrameReal < 0 ? 1f / 60f : (float)(now - s_LastFrameReal);
            s_LastFrameReal = now;
            if (Time.s_Simulated) Time.s_SimulatedRealtime += step;
            float capped = Math.Min(step, Time.maximumDeltaTime);
            Time.s_UnscaledDeltaTime = step;
            Time.s_UnscaledTime += step;
            Time.s_DeltaTime = capped * Time.s_TimeScale;
            Time.s_Time += Time.s_DeltaTime;
            Time.s_SmoothDeltaTime = Time.s_FrameCount == 0 ? Time.s_DeltaTime : Time.s_SmoothDeltaTime + (Time.s_DeltaTime - Time.s_SmoothDeltaTime) * 0.2f;
        }

        static void FixedSteps()
        {
            float fdt = Time.s_FixedDeltaTime;
            while (Time.s_FixedTime + fdt <= Time.s_Time + 1e-6)
            {
                Time.s_FixedTime += fdt;
                Time.s_FixedUnscaledTime += Time.s_TimeScale > 0f ? fdt / Time.s_TimeScale : fdt;
                Time.s_InFixedTimeStep = true;
                try
                {
                    Starts();
                    Each("FixedUpdate");
                    Raise(AfterFixedUpdate);
                    Engine.s_FixedStepCount++;
                    Coroutines.Run(Coroutines.Phase.Fixed);
                }
                finally
                {
                    Time.s_InFixedTimeStep = false;
                }
            }
        }

        static void Starts()
        {
            foreach (MonoBehaviour mb in Engine.Unstarted.ToArray())
            {
                if (mb.m_Started || !mb.m_Awoken || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                Engine.CallMessage(mb, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Engine.WithMessage(message).ToArray())
            {
                if (!mb.m_Started || !mb.isActiveAndEnabled) continue;
                Engine.CallMessage(mb, message);
            }
        }
    }
}
