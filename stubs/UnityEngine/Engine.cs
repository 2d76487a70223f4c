// Stand-in for Unity: the engine loop (life cycle, coroutines, Invoke, Destroy, cloning, scene
// loads) and UnityHost, the stand-in-only handle through which a host does Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class InvokeCall
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<Object, double> delayedDestroys = new Dictionary<Object, double>();
        static readonly List<Object> destroyNow = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static string activeScene;
        internal static string pendingScene;
        internal static double time;
        internal static int frame;
        const double Epsilon = 1e-6;

        internal static void Reset(string scene)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            loads.Clear();
            delayedDestroys.Clear();
            destroyNow.Clear();
            sceneOrder.Clear();
            sceneOrder.Add(scene);
            activeScene = scene;
            pendingScene = null;
            time = 0;
            frame = 0;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            UnityHost.Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls a message on a component, private methods too; exceptions are reported, as Unity logs them.
        internal static void Send(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null && args.Length > 0)
            {
                m = FindMethod(c.GetType(), method, 0);
                args = new object[0];
            }
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (Exception e) { Report(e); }
        }

        internal static Transform TransformOf(Object o)
        {
            return o is GameObject go ? go.transform : ((Component)o).transform;
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "OnEnable");
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb.awoken) continue;
                if (mb.enabled) Send(mb, "OnDisable");
                foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.destroyed || go.IsAsset || was == go.activeInHierarchy) return;
            if (was) Deactivate(go);
            else Activate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.go.IsLive) return;
            Send(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        // Runs to the first yield now; the rest runs in later frames.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            var co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                co.done = true;
                return;
            }
            co.waitingOn = co.routine.Current;
            co.sinceFrame = frame;
            if (co.waitingOn is WaitForSeconds wait) co.until = time + wait.seconds;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case WaitForSeconds _: return frame > co.sinceFrame && time + Epsilon >= co.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                // Any other yielded value, such as a nested IEnumerator or a
                // CustomYieldInstruction, only waits one frame here, unlike Unity, which runs a
                // nested enumerator to its end and polls keepWaiting.
                default: return frame > co.sinceFrame;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.IsLive)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) all.Add(mb);
            return all;
        }

        static void Dispatch(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Send(mb, method);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    any = true;
                    Send(mb, "Start");
                }
            }
        }

        internal static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            RunStarts();
            // FixedUpdate is sent exactly once per frame, unlike Unity, which runs it on a fixed
            // timestep zero or more times per frame; no LateUpdate is sent at all, unlike Unity.
            Dispatch("FixedUpdate");
            Dispatch("Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && !co.owner.destroyed && Ready(co)) Advance(co);
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (time + Epsilon < call.at) continue;
                invokes.Remove(call);
                if (!call.owner.destroyed) Send(call.owner, call.method);
            }
            // OnGUI is sent once per frame, unlike Unity, which sends it for each GUI event, at
            // least for layout and repaint.
            Dispatch("OnGUI");
            EndOfFrame();
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0)
            {
                if (!destroyNow.Contains(obj)) destroyNow.Add(obj);
                return;
            }
            double at = time + t;
            if (!delayedDestroys.TryGetValue(obj, out double earlier) || at < earlier) delayedDestroys[obj] = at;
        }

        static void EndOfFrame()
        {
            foreach (var pair in new List<KeyValuePair<Object, double>>(delayedDestroys))
                if (time + Epsilon >= pair.Value)
                {
                    delayedDestroys.Remove(pair.Key);
                    destroyNow.Add(pair.Key);
                }
            while (destroyNow.Count > 0)
            {
                Object obj = destroyNow[0];
                destroyNow.RemoveAt(0);
                DestroyNow(obj);
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress jumps to 0.9 at the end of the first frame and the scene switches at
                // the next end of frame once activation is allowed, unlike Unity, where progress
                // rises as the data loads.
                if (op.allowSceneActivation && op.progress >= 0.9f)
                {
                    loads.Remove(op);
                    pendingScene = op.scene;
                    op.progress = 1f;
                }
                else op.progress = 0.9f;
            }
            if (pendingScene != null) LoadNow();
        }

        static void LoadNow()
        {
            string scene = pendingScene;
            pendingScene = null;
            // There is no scene data here: root objects are destroyed, and the host builds the new
            // scene through SceneLoaded, unlike Unity, which builds it from the scene asset.
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null && !go.keepOnLoad && !go.isPrefab) DestroyNow(go);
            if (!sceneOrder.Contains(scene)) sceneOrder.Add(scene);
            activeScene = scene;
            UnityHost.SceneLoaded?.Invoke(scene);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                DestroyTree(go);
                go.transform.SetParentRaw(null);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.go.IsLive) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            bool live = go.IsLive;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb.awoken) continue;
                if (live && mb.enabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3 position, Quaternion rotation, bool world) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject clone = CloneTree(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            clone.transform.SetParentRaw(parent);
            if (world)
            {
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            if (!clone.IsAsset && clone.activeInHierarchy) Activate(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.SetActiveRaw(source.activeSelf);
            if (source.transform is RectTransform rect)
            {
                var copy = new RectTransform { go = go, sizeDelta = rect.sizeDelta };
                go.components[0] = copy;
                go.transformComponent = copy;
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = go;
                go.components.Add(made);
                map[c] = made;
                pairs.Add((c, made));
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(go.transform);
            return go;
        }

        // Copies the serialized fields (public or [SerializeField]), pointing references inside the
        // cloned hierarchy at their copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Values other than Objects and arrays, such as lists, dictionaries and serializable
            // class instances, are shared by reference with the original, and lists of Objects are
            // not remapped, unlike Unity, which gives the clone its own copy of serialized data.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).SetEnabledRaw(b.enabled);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }
    }

    // Stand-in only: lets a host (the example, the tests) do Unity's part. Nothing in src/ calls it.
    public static class UnityHost
    {
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<string> Logs = new List<string>();

        // Told the name of each scene as it is loaded, so the host can build it.
        public static Action<string> SceneLoaded;

        public static string OpenedURL;
        public static bool QuitCalled;

        public static void Reset(string scene = "Start")
        {
            Engine.Reset(scene);
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            AudioListener.pause = false;
            // Screen size and platform are fixed values here, unlike Unity, where Screen reports
            // the real display and Application.platform the running platform.
            Screen.width = 720;
            Screen.height = 1280;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.targetFrameRate = -1;
            Errors.Clear();
            Logs.Clear();
            SceneLoaded = null;
            OpenedURL = null;
            QuitCalled = false;
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Engine.Frame(deltaTime);
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Engine.Frame(deltaTime);
        }

        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        public static void Touch(params Touch[] touches) { Input.pendingTouches.AddRange(touches); }

        public static void Click(float x, float y) { Input.pendingClick = new Vector2(x, y); }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // An asset to clone: never found, started or updated.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { isPrefab = true };
        }
    }
}
