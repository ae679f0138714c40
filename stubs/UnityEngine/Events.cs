// Stand-in for the Unity engine (UnityEngine.Events): events with the listeners the inspector
// wires (persistent: kept by Instantiate, pointing into the copy) and those code adds at run time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal class Persistent
        {
            internal Object target;
            internal string method;
            internal Object argument;
        }

        internal readonly List<Persistent> persistent = new List<Persistent>();

        /// <summary>What the inspector stores: target.method(), or target.method(argument).</summary>
        public void AddPersistentListener(Object target, string method, Object argument = null)
        {
            persistent.Add(new Persistent { target = target, method = method, argument = argument });
        }

        protected void InvokePersistent(object dynamicArg)
        {
            foreach (Persistent p in persistent.ToArray())
            {
                if (p.target == null) continue;
                MethodInfo m = null;
                for (Type t = p.target.GetType(); m == null && t != null; t = t.BaseType)
                    foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (x.Name == p.method && x.GetParameters().Length <= 1) { m = x; break; }
                if (m == null) { Debug.LogError("Missing method " + p.method + " on " + p.target); continue; }
                object arg = p.argument ?? dynamicArg;
                try { m.Invoke(p.target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Persistent p in persistent)
            {
                Object t, a = null;
                if (!map.TryGetValue(p.target, out t)) t = p.target;
                if (p.argument != null && !map.TryGetValue(p.argument, out a)) a = p.argument;
                copy.persistent.Add(new Persistent { target = t, method = p.method, argument = a });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in calls.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> a in calls.ToArray()) a(arg0);
        }
    }
}
