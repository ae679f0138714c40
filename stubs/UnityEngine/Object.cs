// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the messages
// Unity sends them. Nothing is drawn; the player loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Serializer.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Serializer.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Serializer.Clone(original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            T copy = (T)Serializer.Clone(original, parent, true);
            Transform t = copy is GameObject ? ((GameObject)(Object)copy).transform : copy is Component ? ((Component)(Object)copy).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.scene = Scene.DontDestroy;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only the components on game objects are searched, so asking for a ScriptableObject,
            // a Material or a GameObject type finds nothing here. Unity's FindObjectsOfType also
            // returns loaded objects of those types.
            return Engine.AllObjects(false).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal Scene scene;
        bool isActive = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every game object here gets a RectTransform, so GetComponent<RectTransform>() is
            // never null. In Unity, only UI objects carry a RectTransform and the rest have a
            // plain Transform.
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            if (register) { scene = Scene.Active; Engine.AddRoot(this); }
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return isActive; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get { return isActive && (tr.parent == null ? !destroyed && scene != Scene.Prefabs : tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            bool was = activeInHierarchy;
            isActive = value;
            Engine.ActivationChanged(this, was);
        }
        internal void SetActiveRaw(bool value) { isActive = value; }

        /// <summary>
        /// Any string is simply compared here, whereas Unity logs an error when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return tr;
            Component c = (Component)Activator.CreateInstance(type, true);
            Serializer.Defaults(c);
            Attach(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.Register(c);
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Walk(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy) return c;
            }
            return default(T);
        }
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (destroyed || !includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in tr.children.ToArray())
                foreach (GameObject g in c.gameObject.Walk(includeInactive)) yield return g;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                found |= Messages.Send(b, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Active objects by name or by a path tail such as "Canvas/Dlg/StatusBarDlg(Clone)".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.AllObjects(false))
            {
                Transform t = g.tr;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, whereas Unity throws an
        /// exception for an undefined tag, and FindWithTag fails the same way.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllObjects(false).Where(g => g.tag == tag).ToArray(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tr; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (go != null && go.activeInHierarchy) Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutine(this, null); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), true);
            Serializer.Defaults(o);
            o.Loaded();
            return o;
        }

        internal void Loaded()
        {
            Messages.Send(this, "Awake");
            Messages.Send(this, "OnEnable");
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    /// <summary>Unity's serialisation as the copy of Instantiate and the defaults of a new component see it.</summary>
    static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
            return Element(t);
        }
        static bool Element(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsGenericType && !typeof(Events.UnityEventBase).IsAssignableFrom(t)) return false;
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable || t.Namespace == "UnityEngine" && t.IsValueType || typeof(Events.UnityEventBase).IsAssignableFrom(t);
        }
        static bool Plain(Type t) { return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsValueType; }

        /// <summary>As Unity fills a new object: no null strings, lists, arrays or serializable classes.</summary>
        internal static void Defaults(object o, int depth = 0)
        {
            // Nested serializable classes are filled to eight levels (depth 0 to 7) and below that
            // are left null. Unity's serialiser goes down to a depth of 10.
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                object v = f.GetValue(o);
                Type t = f.FieldType;
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (Plain(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        v = Activator.CreateInstance(t, true);
                    if (v == null) continue;
                    f.SetValue(o, v);
                }
                if (Plain(t) && !(v is IList) && !(v is Events.UnityEventBase)) Defaults(v, depth + 1);
            }
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (src == null)
            {
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, asset, new Dictionary<Object, Object>());
                asset.name = original.name + "(Clone)";
                if (asset is ScriptableObject) ((ScriptableObject)asset).Loaded();
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Shell(src, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.name = src.name + "(Clone)";
            copy.scene = Scene.Active;
            if (parent != null) copy.tr.SetParentRaw(parent, worldPositionStays);
            else
            {
                copy.tr.SetParentRaw(null, false);
                copy.tr.position = src.tr.position;
                copy.tr.rotation = src.tr.rotation;
            }
            if (parent == null) Engine.AddRoot(copy);
            foreach (GameObject g in copy.Walk(false))
                foreach (Component c in g.components.ToArray()) Engine.Wake(c);
            return original is Component ? map[original] : copy;
        }

        static GameObject Shell(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, false);
            g.tag = src.tag;
            g.layer = src.layer;
            g.SetActiveRaw(src.activeSelf);
            map[src] = g;
            map[src.tr] = g.tr;
            g.tr.CopyLocal(src.tr);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.tr.children)
            {
                GameObject cg = Shell(child.gameObject, map);
                cg.tr.SetParentRaw(g.tr, false);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map));
        }

        static object Copy(object v, Type t, Dictionary<Object, Object> map)
        {
            if (v == null)
            {
                if (t == typeof(string)) return "";
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (Plain(t) && !typeof(Object).IsAssignableFrom(t)) { object n = Activator.CreateInstance(t, true); Defaults(n); return n; }
                return null;
            }
            Object uo = v as Object;
            if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : v; }
            if (v is Events.UnityEventBase) return ((Events.UnityEventBase)v).CloneFor(map);
            if (t.IsArray)
            {
                Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), t.GetElementType(), map), i);
                return b;
            }
            if (v is IList)
            {
                IList a = (IList)v, b = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object e in a) b.Add(Copy(e, et, map));
                return b;
            }
            if (v is string || t.IsPrimitive || t.IsEnum) return v;
            object copy = t.IsValueType ? v : Activator.CreateInstance(v.GetType(), true);
            if (!t.IsValueType || t.Namespace != "UnityEngine") CopyFields(v, copy, map);
            return copy;
        }
    }

    /// <summary>Finds Unity's messages (Update, OnTriggerEnter, ...) by name, whatever their access, as Unity does.</summary>
    static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> known;
            if (!cache.TryGetValue(type, out known)) cache[type] = known = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (known.TryGetValue(name, out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return known[name] = m;
        }

        internal static bool Has(Component c, string name) { return Find(c.GetType(), name) != null; }

        internal static bool Send(object c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : arg });
                IEnumerator e = r as IEnumerator;
                if (e != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
            return true;
        }
    }
}
