// Not a Unity API: the engine stand-in's own loop. It holds the scene, calls the scripts'
// messages by name as Unity does (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable,
// OnDestroy, the mouse messages), runs invokes, coroutines and animators frame by frame, and lets
// the example and the tests build, run and unload a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Raised once a frame, after every Update, before LateUpdate.</summary>
        public static event Action FrameUpdate;
        /// <summary>Raised by UnloadScene once every scene object is destroyed.</summary>
        public static event Action SceneUnloaded;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static bool loading;
        static GameObject hovered, pressed;
        static bool wasHeld;

        internal static int frameCount { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested { get; internal set; }

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public int frame;
        }

        // ---- building the scene (the host's part)

        /// <summary>Objects made from now on get no message until EndScene, as while a scene loads.</summary>
        public static void BeginScene() { loading = true; }

        /// <summary>Wakes every active object of the scene, in the order they were made.</summary>
        public static void EndScene()
        {
            loading = false;
            foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToArray()) Refresh(go);
        }

        /// <summary>Keeps the object out of the scene as a prefab asset: no messages, not found by Find.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.inScene = false;
                scene.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary>What Resources.Load hands out for a path that no file holds.</summary>
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        internal static Object GetResource(string path)
        {
            Object o;
            return resources.TryGetValue(path, out o) ? o : null;
        }

        /// <summary>Destroys every scene object and forgets what was pending, for a fresh scene.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            scene.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            pendingStart.Clear();
            invokes.Clear();
            resources.Clear();
            hovered = pressed = null;
            wasHeld = false;
            quitRequested = false;
            Input.Reset();
            GUI.labels.Clear();
            if (SceneUnloaded != null) SceneUnloaded();
        }

        // ---- one frame

        public static void RunFrame(float seconds)
        {
            frameCount++;
            // Time advances only by the seconds the caller passes, scaled by timeScale, not by the
            // wall clock as in Unity; realtimeSinceStartup is the one real-time value.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            SendMouseEvents();
            ForEachRunning("Update");
            RunCoroutines();
            RunInvokes();
            if (FrameUpdate != null) FrameUpdate();
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Animator a in go.components.OfType<Animator>().ToArray()) a.Tick(Time.deltaTime);
            }
            ForEachRunning("LateUpdate");
            GUI.labels.Clear();
            // OnGUI runs once a frame here, where Unity calls it several times a frame, once per
            // GUI event such as layout and repaint.
            ForEachRunning("OnGUI");
            Input.EndFrame();
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] starting = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in starting)
                {
                    if (mb.started || !mb.running) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void ForEachRunning(string message)
        {
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.running && mb.started) Call(mb, message);
                }
            }
        }

        // What Unity does with the 2D colliders under the mouse.
        static void SendMouseEvents()
        {
            GameObject hit = null;
            Camera cam = Camera.main;
            if (cam != null)
            {
                Collider2D c = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
                if (c != null) hit = c.gameObject;
            }
            bool held = Input.mouseHeld;
            // Only a 2D collider under the main camera counts as a hit, and only OnMouseDown,
            // OnMouseEnter, OnMouseExit and OnMouseUp are sent; Unity also checks 3D colliders and
            // sends OnMouseOver, OnMouseDrag and OnMouseUpAsButton.
            if (held && !wasHeld && hit != null)
            {
                pressed = hit;
                hit.SendMessage("OnMouseDown");
            }
            if (hovered != hit)
            {
                if (hovered) hovered.SendMessage("OnMouseExit");
                if (hit) hit.SendMessage("OnMouseEnter");
                hovered = hit;
            }
            if (!held && wasHeld && pressed)
            {
                GameObject up = pressed;
                pressed = null;
                up.SendMessage("OnMouseUp");
            }
            wasHeld = held;
        }

        // ---- lifecycle

        internal static void AddToScene(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.inScene = true;
                if (!scene.Contains(t.gameObject)) scene.Add(t.gameObject);
            }
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (Transform child in t.children.ToArray())
                foreach (Transform d in Tree(child)) yield return d;
        }

        /// <summary>Brings the object's behaviours, then its children's, in line with its activity.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || !go.inScene) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
                else if (c is Animator && !go.activeInHierarchy) ((Animator)c).Stop();
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (loading || mb.destroyed || !go.inScene) return;
            if (go.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool run = go.activeInHierarchy && mb.enabled && mb.awoken && !mb.destroyed;
            if (run && !mb.running)
            {
                mb.running = true;
                Call(mb, "OnEnable");
                if (!mb.started) pendingStart.Add(mb);
            }
            else if (!run && mb.running)
            {
                mb.running = false;
                Call(mb, "OnDisable");
            }
            if (!go.activeInHierarchy) Stop(c => c.owner == mb);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform.SetParentSilently(null);
                go.destroyed = true;
                scene.Remove(go);
                return;
            }
            Component comp = (Component)o;
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                if (mb.running)
                {
                    mb.running = false;
                    Call(mb, "OnDisable");
                }
                Stop(c => c.owner == mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            comp.destroyed = true;
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        // ---- messages by name, private ones too

        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            byName[name] = m;
            return m;
        }

        internal static void Call(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            try
            {
                // The return value is dropped, so a Start or other message written as an
                // IEnumerator never runs its body, where Unity runs Start as a coroutine.
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException, target.GetType().Name + "." + name);
            }
        }

        // As in Unity, an exception in a script is logged and the game goes on.
        internal static void LogException(Exception e, string where)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + " in " + where + "\n" + e.StackTrace);
        }

        // ---- invokes and coroutines

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.time + delay, rate = rate, frame = frameCount });
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (call.owner.destroyed) { invokes.Remove(call); continue; }
                if (call.frame >= frameCount || Time.time < call.due) continue;
                if (call.rate > 0) call.due += call.rate; else invokes.Remove(call);
                Call(call.owner, call.method);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.lastFrame == frameCount) continue;
                object wait = c.routine.Current;
                if (wait is WaitForSeconds && Time.time < c.resumeAt) continue;
                if (wait is Coroutine && !((Coroutine)wait).done) continue;
                Step(c);
            }
        }

        internal static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e, c.owner.GetType().Name + " coroutine");
            }
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            if (w != null) c.resumeAt = Time.time + w.seconds;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.FindAll(which)) c.done = true;
            coroutines.RemoveAll(which);
        }
    }
}
