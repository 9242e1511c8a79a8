// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs for a loaded scene.
// The host builds a scene through SceneManager, then calls Frame: 60 frames a second of game time,
// each with Start for new scripts, FixedUpdate, the physics step, Update, due invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool loading;
        static string pendingScene;

        internal static double now;
        internal static int frame;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
            public bool cancelled;
        }

        #region Scene
        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>
        /// The live objects of the scene, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => !go.destroyed).ToList(); }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var go in Subtree(child.gameObject))
                    yield return go;
        }

        /// <summary>
        /// Called by SceneManager.LoadScene: during a frame the load waits for the next one.
        /// </summary>
        internal static void RequestLoad(string sceneName)
        {
            if (frame > 0) pendingScene = sceneName;
            else Load(sceneName);
        }

        /// <summary>
        /// Destroys the scene (all but objects kept across loads) and builds the named scene again;
        /// then every active object gets Awake and OnEnable, and Start comes with the next frame.
        /// </summary>
        static void Load(string sceneName)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.dontDestroy && !o.destroyed).ToList())
                Destroy(go);
            contacts.Clear();
            loading = true;
            try { SceneManager.Build(sceneName); }
            finally { loading = false; }
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.destroyed).ToList())
                Refresh(go);
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Brings the scripts under root (or the one given) in line with their objects' active state:
        /// Awake on the first activation, OnEnable and OnDisable on each change.
        /// </summary>
        internal static void Refresh(GameObject root, Behaviour only = null)
        {
            if (loading || root.isAsset || root.destroyed) return;
            foreach (var go in Subtree(root).ToList())
            {
                foreach (var b in go.components.OfType<Behaviour>().ToList())
                {
                    if (only != null && b != only) continue;
                    if (b.destroyed) continue;
                    if (go.activeInHierarchy)
                    {
                        if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
                        if (b.enabledField && !b.notifiedEnabled && go.activeInHierarchy) { b.notifiedEnabled = true; Message(b, "OnEnable"); }
                        else if (!b.enabledField && b.notifiedEnabled) { b.notifiedEnabled = false; Message(b, "OnDisable"); }
                    }
                    else if (b.notifiedEnabled)
                    {
                        b.notifiedEnabled = false;
                        Message(b, "OnDisable");
                    }
                }
                if (!go.activeInHierarchy) StopCoroutines(c => c.owner.gameObject == go);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is Component c && !(obj is Transform))
            {
                if (c is Behaviour b && b.notifiedEnabled) { b.notifiedEnabled = false; Message(b, "OnDisable"); }
                if (c is Behaviour d && d.awoken) Message(d, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var root = obj as GameObject ?? ((Component)obj).gameObject;
            var all = Subtree(root).ToList();
            foreach (var go in all)
                foreach (var b in go.components.OfType<Behaviour>().ToList())
                {
                    if (b.notifiedEnabled) { b.notifiedEnabled = false; Message(b, "OnDisable"); }
                    if (b.awoken) Message(b, "OnDestroy");
                }
            root.transform.parent?.children.Remove(root.transform);
            foreach (var go in all)
            {
                go.destroyed = true;
                foreach (var comp in go.components) comp.destroyed = true;
                objects.Remove(go);
            }
            invokes.RemoveAll(i => i.target.destroyed);
            StopCoroutines(co => co.owner.destroyed);
            contacts.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }

        internal static Object Clone(Object original)
        {
            // Instantiating a component here copies only that component, field by field, with no
            // game object of its own. Unity instead clones the component's whole game object and
            // returns the matching component on the copy.
            if (!(original is GameObject source)) return original.ShallowCopy();
            var copy = CloneTree(source, null);
            Refresh(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            // The copy keeps the source's name here, unlike Unity, which adds "(Clone)" to the
            // name of an instantiated object.
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelfField = source.activeSelfField;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var comp in source.components.Where(c => !(c is Transform)))
            {
                var c = (Component)comp.ShallowCopy();
                c.Attach(copy);
                if (c is Behaviour b) { b.awoken = false; b.notifiedEnabled = false; b.started = false; }
                copy.components.Add(c);
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, copy.transform);
            return copy;
        }
        #endregion

        #region Messages
        static MethodInfo Find(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a script's method by name, whatever its access, with no argument or the one given.
        /// An exception in the script is logged, as the engine does, and play goes on.
        /// </summary>
        internal static void Message(Behaviour target, string name, object value = null)
        {
            CallForResult(target, name, value);
        }

        internal static object CallForResult(Behaviour target, string name, object value)
        {
            var method = (value != null ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Sends a message to every script of every active object, as the engine does for
        /// OnApplicationPause.
        /// </summary>
        public static void Broadcast(string name, object value = null)
        {
            foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>())
                if (!mb.destroyed) Message(mb, name, value);
        }

        /// <summary>
        /// Runs OnGUI of the active scripts and returns the labels they drew.
        /// </summary>
        public static List<string> GuiLabels()
        {
            GUILayout.labels.Clear();
            foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.enabledField))
                Message(mb, "OnGUI");
            return GUILayout.labels.ToList();
        }
        #endregion

        #region Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = now + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            foreach (var i in invokes.Where(i => i.target == target && (method == null || i.method == method)))
                i.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == target && i.method == method && !i.cancelled);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(which).ToList()) { co.done = true; coroutines.Remove(co); }
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time, an
        /// IEnumerator runs nested, a Coroutine until it ends.
        /// </summary>
        static void Step(Coroutine co)
        {
            co.waitingOn = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
                    moved = false;
                    co.stack.Clear();
                }
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds wait: co.waitUntil = now + wait.seconds; co.frameYielded = -1; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine other: co.waitingOn = other; return;
                    default: co.frameYielded = frame; co.waitUntil = now; return;
                }
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 100000; guard++)
            {
                var next = invokes.Where(i => !i.cancelled && i.due <= now + 1e-6 && !i.target.destroyed).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) break;
                if (next.repeat > 0) next.due += next.repeat;
                else if (next.repeat == 0) next.due = now + FrameTime / 2;
                else invokes.Remove(next);
                Message(next.target, next.method);
            }
            invokes.RemoveAll(i => i.cancelled || i.target.destroyed);
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.waitingOn != null ? !co.waitingOn.done : co.frameYielded == frame || co.waitUntil > now + 1e-6) continue;
                Step(co);
            }
        }
        #endregion

        #region Frame
        /// <summary>
        /// One frame of the player loop.
        /// </summary>
        public static void Frame()
        {
            frame++;
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            // Time.deltaTime here is always one sixtieth of a second times the time scale, unlike
            // Unity, which takes it from the real length of each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => b.notifiedEnabled && !b.started))
            {
                if (!b.notifiedEnabled || b.destroyed) continue;
                b.started = true;
                Message(b, "Start");
            }
            // FixedUpdate runs once in every frame here, right before the physics step and with
            // the same deltaTime. Unity runs it on its own fixed timestep, 0.02 seconds by
            // default, so a frame can get no FixedUpdate or several.
            foreach (var b in Behaviours().Where(b => b.started)) if (b.notifiedEnabled) Message(b, "FixedUpdate");
            Physics.Step(Time.deltaTime, contacts);
            foreach (var b in Behaviours().Where(b => b.started)) if (b.notifiedEnabled) Message(b, "Update");
            RunInvokes();
            RunCoroutines();
        }

        /// <summary>
        /// Runs this many seconds of frames (60 a second, whatever the time scale).
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }
        #endregion
    }
}
