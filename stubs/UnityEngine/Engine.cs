// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs, at 60 frames a game
// second, with its message order, coroutines, Invoke, deferred Destroy and scenes. The launcher
// (the host's part) drives it through Engine.Step.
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
        class State
        {
            internal bool awoken, enabledSent, started;
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal object wait;
            internal int readyFrame;
            internal float until;
            internal bool done;
            internal Coroutine handle;
        }

        class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, rate;
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<Component, State> states = new Dictionary<Component, State>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly List<Component> pendingStart = new List<Component>();

        /// <summary>Raised once a frame after Update and the coroutines (tweens, the SDK's answers).</summary>
        public static event Action AfterUpdate;

        internal static void AddRoot(GameObject g) { if (RootIndex(g) < 0 && g.scene != Scene.Prefabs) roots.Add(g); }

        /// <summary>Roots built for a scene enter it together, then wake in order, as a loaded scene's objects do.</summary>
        public static void Place(params GameObject[] built)
        {
            foreach (GameObject g in built) { g.scene = Scene.Active; AddRoot(g); }
            foreach (GameObject g in built) ActivationChanged(g, false);
        }

        /// <summary>Makes a new root object a prefab asset: outside every scene, never woken or updated.</summary>
        public static GameObject Prefab(GameObject g)
        {
            RemoveRoot(g);
            g.scene = Scene.Prefabs;
            return g;
        }
        internal static void RemoveRoot(GameObject g) { Unlist(roots, g); }
        internal static int RootIndex(GameObject g) { return roots.FindIndex(x => ReferenceEquals(x, g)); }

        /// <summary>Removes this very object (a destroyed object equals every other destroyed one, as in Unity).</summary>
        internal static void Unlist<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        /// <summary>Every live object in hierarchy order (scene roots, then DontDestroyOnLoad ones).</summary>
        public static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            return roots.Where(r => !r.destroyed).OrderBy(r => r.scene == Scene.DontDestroy ? 1 : 0).ToArray()
                .SelectMany(r => r.Walk(includeInactive));
        }

        internal static void Register(Component c) { components.Add(c); states[c] = new State(); }

        /// <summary>Live components of a type on active objects, in creation order.</summary>
        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return components.OfType<T>().Where(c => !c.destroyed && c.gameObject.activeInHierarchy);
        }

        static bool Enabled(Component c) { Behaviour b = c as Behaviour; return b == null || b.enabled; }

        /// <summary>Awake, then OnEnable, on a component of an object that is (now) active.</summary>
        internal static void Wake(Component c)
        {
            State s;
            if (c.destroyed || !states.TryGetValue(c, out s) || !c.gameObject.activeInHierarchy) return;
            if (!s.awoken)
            {
                s.awoken = true;
                Messages.Send(c, "Awake");
            }
            if (!c.destroyed && Enabled(c) && !s.enabledSent && c.gameObject.activeInHierarchy)
            {
                s.enabledSent = true;
                Messages.Send(c, "OnEnable");
                if (!s.started) pendingStart.Add(c);
            }
        }

        static void Sleep(Component c)
        {
            State s;
            if (!states.TryGetValue(c, out s) || !s.enabledSent) return;
            s.enabledSent = false;
            Messages.Send(c, "OnDisable");
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            bool now = g.activeInHierarchy;
            if (now == wasActive) return;
            List<GameObject> list = g.Walk(true).Where(x => x == g || x.activeSelf && (x.transform.parent == null || x.transform.parent.gameObject.activeInHierarchy == now)).ToList();
            foreach (GameObject x in list)
            {
                if (now != x.activeInHierarchy) continue;
                foreach (Component c in x.components.ToArray())
                {
                    if (now) Wake(c);
                    else
                    {
                        Sleep(c);
                        if (c is MonoBehaviour) StopCoroutine((MonoBehaviour)c, null);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled) Wake(b); else Sleep(b);
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object o, float t)
        {
            if (o == null) return;
            if (!(o is GameObject) && !(o is Component)) { o.destroyed = true; return; }
            destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, o));
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy)
                {
                    g.SetActiveRaw(false);
                    ActivationChanged(g, true);
                    g.SetActiveRaw(true);
                }
                foreach (GameObject x in g.Walk(true).Reverse().ToArray()) Kill(x);
                if (g.transform.parent != null) Unlist(g.transform.parent.children, g.transform);
                RemoveRoot(g);
                return;
            }
            Component c = (Component)o;
            if (c is Transform) { DestroyNow(c.gameObject); return; }
            Sleep(c);
            Finish(c);
            Unlist(c.gameObject.components, c);
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) Finish(c);
            g.destroyed = true;
        }

        static void Finish(Component c)
        {
            State s;
            if (states.TryGetValue(c, out s) && s.awoken && !(c is Transform)) Messages.Send(c, "OnDestroy");
            if (c is MonoBehaviour) { StopCoroutine((MonoBehaviour)c, null); CancelInvoke((MonoBehaviour)c, null); }
            c.destroyed = true;
            states.Remove(c);
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner };
            r.handle = new Coroutine(r);
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object which)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && (which == null || r.handle == which || r.stack.Contains(which))) r.done = true;
        }

        static bool Ready(Routine r, string phase)
        {
            if (r.done) return false;
            object w = r.wait;
            if (w is WaitForEndOfFrame) return phase == "end";
            if (w is WaitForFixedUpdate) return phase == "fixed";
            if (phase != "update" || Time.frameCount < r.readyFrame) return false;
            if (w is WaitForSeconds) return Time.time >= r.until;
            if (w is WaitForSecondsRealtime) return Time.unscaledTime >= r.until;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            if (w is Coroutine) return ((Coroutine)w).routine.done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        static void Advance(Routine r)
        {
            while (!r.done && r.stack.Count > 0)
            {
                IEnumerator e = r.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); r.done = true; break; }
                if (!more) { r.stack.Pop(); continue; }
                object w = e.Current;
                r.wait = w;
                r.readyFrame = Time.frameCount + 1;
                if (w is IEnumerator && !(w is CustomYieldInstruction)) { r.stack.Push((IEnumerator)w); continue; }
                if (w is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)w).seconds;
                if (w is WaitForSecondsRealtime) r.until = Time.unscaledTime + ((WaitForSecondsRealtime)w).seconds;
                if (w is Coroutine && ((Coroutine)w).routine.done || w is AsyncOperation && ((AsyncOperation)w).isDone && !(w is CustomYieldInstruction))
                    r.readyFrame = Time.frameCount;
                return;
            }
            r.done = true;
        }

        static void RunRoutines(string phase)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed) r.done = true;
                if (Ready(r, phase)) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.owner.destroyed) { invocations.Remove(i); continue; }
                if (Time.time < i.at || !invocations.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invocations.Remove(i);
                Messages.Send(i.owner, i.method);
            }
        }

        // ---------------------------------------------------------------- the frame

        static float fixedTime;

        /// <summary>Runs n frames of the player loop.</summary>
        public static void Step(int n = 1)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Call(string message)
        {
            foreach (Component c in components.ToArray())
            {
                State s;
                if (c.destroyed || !states.TryGetValue(c, out s) || !s.enabledSent || !s.started) continue;
                if (Messages.Has(c, message) && Enabled(c) && c.gameObject.activeInHierarchy) Messages.Send(c, message);
            }
        }

        static void Starts()
        {
            while (pendingStart.Count > 0)
            {
                Component[] list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (Component c in list)
                {
                    State s;
                    if (c.destroyed || !states.TryGetValue(c, out s) || s.started || !Enabled(c) || !c.gameObject.activeInHierarchy) continue;
                    s.started = true;
                    Messages.Send(c, "Start");
                }
            }
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = 1f / 60;
            Time.deltaTime = Time.timeScale / 60;
            Time.unscaledTime += Time.unscaledDeltaTime;
            Time.time += Time.deltaTime;
            Starts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.inFixed = true;
                Call("FixedUpdate");
                Physics.Step();
                Time.inFixed = false;
                RunRoutines("fixed");
            }
            Starts();
            Call("Update");
            RunRoutines("update");
            RunInvocations();
            if (AfterUpdate != null) AfterUpdate();
            Starts();
            Call("LateUpdate");
            RunRoutines("end");
            foreach (KeyValuePair<float, Object> d in destroyQueue.ToArray())
                if (d.Key <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Value); }
            components.RemoveAll(c => c.destroyed);
        }

        /// <summary>OnApplicationFocus / OnApplicationQuit / any message to every live behaviour.</summary>
        public static void Broadcast(string message, object arg = null)
        {
            foreach (Component c in components.ToArray())
                if (!c.destroyed && c is MonoBehaviour) Messages.Send(c, message, arg);
        }

        // ---------------------------------------------------------------- scenes

        internal static void LoadScene(string name)
        {
            // The old roots are destroyed and the new scene is built at once, inside this call,
            // whereas Unity's non-additive LoadScene takes effect in the next frame. If the name
            // was never registered, this stub has already cleared the old scene and changed the
            // active scene before logging the error, whereas Unity logs the error and keeps the
            // current scene.
            foreach (GameObject g in roots.ToArray())
                if (g.scene != Scene.DontDestroy) DestroyNow(g);
            Scene.Active = new Scene(name, SceneManager.BuildIndex(name));
            Action build;
            if (SceneManager.builders.TryGetValue(name, out build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        /// <summary>Forgets every object, timer and registry: a fresh start in the same process.</summary>
        public static void Reset()
        {
            roots.Clear(); components.Clear(); states.Clear(); routines.Clear(); invocations.Clear();
            destroyQueue.Clear(); pendingStart.Clear();
            fixedTime = 0;
            Time.Reset();
            Scene.Active = new Scene("", -1);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Engine.Routine routine;
        internal Coroutine(Engine.Routine r) { routine = r; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> done = () => true;
        public bool allowSceneActivation = true;
        public bool isDone { get { return done(); } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub, whereas Unity reports values in
        /// between and holds at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
    }

    public static class Time
    {
        public static float time, unscaledTime, unscaledDeltaTime;
        internal static float frameDelta;
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } internal set { frameDelta = value; } }
        public static int frameCount;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static bool inFixed;
        /// <summary>
        /// This clock moves only in the 1/60 s steps of Engine.Step, so it shows simulated time
        /// rather than the wall-clock time that Unity reports.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        internal static void Reset() { time = frameDelta = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Debug
    {
        /// <summary>Where Debug.Log goes (standard error by default).</summary>
        public static System.IO.TextWriter Out = Console.Error;
        public static void Log(object message) { Out.WriteLine(message); }
        public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Out.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Out.WriteLine("Exception: " + e); }
    }

}

namespace UnityEngine.SceneManagement
{
    public sealed class Scene
    {
        internal static Scene Active = new Scene("", -1);
        internal static readonly Scene DontDestroy = new Scene("DontDestroyOnLoad", -1);
        internal static readonly Scene Prefabs = new Scene("Prefabs", -1);
        public readonly string name;
        public readonly int buildIndex;
        internal Scene(string name, int index) { this.name = name; buildIndex = index; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> order = new List<string>();

        /// <summary>The host's scene list: build index by order of registration.</summary>
        public static void Register(string name, Action build) { builders[name] = build; if (!order.Contains(name)) order.Add(name); }
        internal static int BuildIndex(string name) { return order.IndexOf(name); }

        public static Scene GetActiveScene() { return Scene.Active; }
        public static void LoadScene(string name) { Engine.LoadScene(name); }
        public static void LoadScene(int index) { Engine.LoadScene(order[index]); }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            int frame = Time.frameCount + 1;
            bool loaded = false;
            op.done = () =>
            {
                if (!loaded && Time.frameCount >= frame && op.allowSceneActivation) { loaded = true; Engine.LoadScene(name); }
                return loaded;
            };
            return op;
        }
    }
}
