// What Unity's scenes and prefabs held, built in code: objects, components whose empty serialized
// fields are filled with children named after the field, blank placeholder assets, and the
// inspector's button wiring.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Launcher
{
    public static class Build
    {
        static readonly Assembly game = typeof(UIMgr).Assembly;

        /// <summary>How many elements a list or array field holds ("Type.field"), as the code indexes it.</summary>
        public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>();
        /// <summary>Fields left as they are ("Type.field"): wired by the scene, or empty in the game.</summary>
        public static readonly HashSet<string> Skip = new HashSet<string>();
        /// <summary>Components added to the child made for a field ("Type.field").</summary>
        public static readonly Dictionary<string, Type[]> Extra = new Dictionary<string, Type[]>();
        /// <summary>Handlers without arguments that the inspector wired ("Type.Method"): the name of the button under the component.</summary>
        public static readonly Dictionary<string, string> Handlers = new Dictionary<string, string>();
        /// <summary>Children made for these fields ("Type.field") are saved inactive.</summary>
        public static readonly HashSet<string> Off = new HashSet<string>();
        /// <summary>Fields ("Type.field") that point at a component of the owner's own object (added if missing).</summary>
        public static readonly HashSet<string> Own = new HashSet<string>();
        /// <summary>The one object of each singleton type built so far; fields of that type point at it.</summary>
        static readonly Dictionary<Type, Component> singles = new Dictionary<Type, Component>();

        public static void Reset() { singles.Clear(); }

        // ------------------------------------------------------------ objects

        /// <summary>The child of that name, made if missing.</summary>
        public static GameObject Child(Transform parent, string name)
        {
            if (parent != null)
            {
                Transform t = parent.Find(name);
                if (t != null) return t.gameObject;
            }
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            return g;
        }

        public static GameObject Child(Transform parent, string name, params Type[] types)
        {
            GameObject g = Child(parent, name);
            foreach (Type t in types) Add(g, t);
            return g;
        }

        /// <summary>A root that is not yet in any scene: it wakes when placed, as a scene object when loaded.</summary>
        public static GameObject Root(string name, params Type[] types)
        {
            GameObject g = Engine.Prefab(new GameObject(name));
            foreach (Type t in types) Add(g, t);
            return g;
        }

        public static Component Add(GameObject g, Type t)
        {
            Component c = g.GetComponent(t) ?? g.AddComponent(t);
            if (IsSingle(t) && !singles.ContainsKey(t)) singles[t] = c;
            return c;
        }

        public static T Add<T>(GameObject g) where T : Component { return (T)Add(g, typeof(T)); }

        /// <summary>A prefab in the host's Resources folder.</summary>
        public static GameObject Prefab(string path, GameObject root)
        {
            Resources.Register(path, root);
            return root;
        }

        static bool IsSingle(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MonoSingleton<>)) return true;
            return false;
        }

        public static T Asset<T>(string name) where T : Object, new()
        {
            return new T { name = name };
        }

        // ------------------------------------------------------------ filling

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }


        static bool Has(Dictionary<string, int> d, Type t, FieldInfo f, out int v)
        {
            for (Type b = t; b != null && b.Assembly == game; b = b.BaseType)
                if (d.TryGetValue(b.Name + "." + f.Name, out v)) return true;
            v = 0;
            return false;
        }

        static bool Skipped(Type t, FieldInfo f) { return Key(t, f, Skip.Contains) != null; }

        /// <summary>The table key ("Type.field", the type or one of its bases) that the test accepts.</summary>
        static string Key(Type t, FieldInfo f, Func<string, bool> known)
        {
            for (Type b = t; b != null && b.Assembly == game; b = b.BaseType)
                if (known(b.Name + "." + f.Name)) return b.Name + "." + f.Name;
            return null;
        }

        /// <summary>Fills every empty serialized field of a UnityEngine.Object type, and the lists the table counts.</summary>
        public static T Fill<T>(T c, int depth = 0) where T : Component
        {
            if (depth > 8) return c;
            Wire(c);
            FillObject(c, c, depth);
            return c;
        }

        /// <summary>The fields of a component, or of a serializable class it holds (children go under the component).</summary>
        static void FillObject(object target, Component owner, int depth)
        {
            Type type = target.GetType();
            foreach (FieldInfo f in Fields(type))
            {
                if (Skipped(type, f)) continue;
                Type ft = f.FieldType, et = Element(ft);
                object v = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    if ((Object)v == null && Key(type, f, Own.Contains) != null)
                        f.SetValue(target, ft == typeof(GameObject) ? owner.gameObject : (object)(owner.GetComponent(ft) ?? Add(owner.gameObject, ft)));
                    else if ((Object)v == null) f.SetValue(target, Make(ft, f.Name, owner, Key(type, f, k => Off.Contains(k) || Extra.ContainsKey(k)), depth));
                }
                else if (et != null)
                {
                    int n;
                    IList list = (IList)v;
                    if (!Has(Counts, type, f, out n) || list != null && list.Count >= n) continue;
                    Array items = Array.CreateInstance(et, n);
                    for (int i = 0; i < n; i++)
                        items.SetValue(list != null && i < list.Count && list[i] != null && !(list[i] is Object && (Object)list[i] == null) ? list[i]
                            : typeof(Object).IsAssignableFrom(et) ? Make(et, f.Name + i, owner, Key(type, f, k => Off.Contains(k) || Extra.ContainsKey(k)), depth)
                            : et == typeof(Color) ? Color.white : et == typeof(string) ? "" : Activator.CreateInstance(et), i);
                    if (ft.IsArray) f.SetValue(target, items);
                    else
                    {
                        IList l = (IList)Activator.CreateInstance(ft);
                        foreach (object o in items) l.Add(o);
                        f.SetValue(target, l);
                    }
                }
                else if (v != null && ft.Assembly == game && !ft.IsValueType && !ft.IsEnum)
                    FillObject(v, owner, depth);
            }
        }

        static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static object Make(Type t, string name, Component owner, string key, int depth)
        {
            Component single;
            if (singles.TryGetValue(t, out single) && single) return single;
            if (t == typeof(Sprite)) return Asset<Sprite>(name);
            if (t == typeof(Material)) return Asset<Material>(name);
            if (t == typeof(AudioClip)) return Asset<AudioClip>(name);
            if (t == typeof(AnimationClip)) return Asset<AnimationClip>(name);
            if (typeof(Texture).IsAssignableFrom(t)) return new Texture2D(8, 8) { name = name };
            if (typeof(ScriptableObject).IsAssignableFrom(t) || t.IsAbstract) return null;
            // The inspector's object for a field is often named as the field with a capital (closeBtn: CloseBtn).
            Transform same = owner.transform.Cast<Transform>().FirstOrDefault(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase));
            GameObject g = same != null ? same.gameObject : Child(owner.transform, name);
            if (key != null && Off.Contains(key)) g.SetActive(false);
            Type[] extra;
            if (key != null && Extra.TryGetValue(key, out extra))
                foreach (Type e in extra)
                {
                    Component x = Add(g, e);
                    if (e.Assembly == game) Fill(x, depth + 1);
                }
            if (t == typeof(GameObject)) return g;
            if (t == typeof(Transform) || t == typeof(RectTransform)) return g.transform;
            Component c = Add(g, t);
            if (t.Assembly == game) Fill(c, depth + 1);
            return c;
        }

        // ------------------------------------------------------------ the inspector's buttons

        /// <summary>
        /// For each handler the inspector wires to buttons (a public method taking the clicked
        /// GameObject), a button of each name the handler compares against, under the component,
        /// wired to it with itself as the argument.
        /// </summary>
        public static void Wire(Component c)
        {
            foreach (KeyValuePair<string, string> h in Handlers)
                if (h.Key.StartsWith(c.GetType().Name + "."))
                {
                    string method = h.Key.Substring(c.GetType().Name.Length + 1);
                    Transform found = c.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == h.Value);
                    GameObject b = found != null ? found.gameObject : Child(c.transform, h.Value);
                    (b.GetComponent<Button>() ?? b.AddComponent<Button>()).onClick.AddPersistentListener(c, method);
                }
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.ReturnType != typeof(void) || ps.Length != 1 || ps[0].ParameterType != typeof(GameObject)) continue;
                foreach (string name in Cases(m))
                {
                    Transform found = c.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);
                    GameObject b = found != null ? found.gameObject : Child(c.transform, name);
                    Button button = b.GetComponent<Button>() ?? b.AddComponent<Button>();
                    if (b.GetComponent<Image>() == null) b.AddComponent<Image>();
                    button.onClick.AddPersistentListener(c, m.Name, b);
                }
            }
        }

        static bool Resolves(MethodInfo m, int token, MethodInfo target)
        {
            try { MethodBase b = m.Module.ResolveMethod(token); return b.Name == target.Name && b.DeclaringType.IsAssignableFrom(typeof(GameObject)) || b == target; }
            catch (ArgumentException) { return false; }
        }

        /// <summary>The strings a method compares with a name, as a C# switch or if on obj.name compiles.</summary>
        static IEnumerable<string> Cases(MethodInfo m)
        {
            byte[] il = m.GetMethodBody().GetILAsByteArray();
            MethodInfo eq = typeof(string).GetMethod("op_Equality", new[] { typeof(string), typeof(string) });
            List<string> names = new List<string>();
            MethodInfo getName = typeof(Object).GetProperty("name").GetGetMethod();
            for (int i = 5; i + 10 <= il.Length; i++)
            {
                if (il[i] != 0x72 || il[i + 5] != 0x28) continue;
                // Compared with the name itself (obj.name == "X") or with a local holding it (a switch).
                bool ofName = il[i - 5] == 0x6F && Resolves(m, BitConverter.ToInt32(il, i - 4), getName);
                bool ofLocal = il[i - 1] >= 0x06 && il[i - 1] <= 0x09 || il[i - 2] == 0x11;
                if (!ofName && !ofLocal) continue;
                try
                {
                    string s = m.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                    if (m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 6)) == eq && !names.Contains(s)) names.Add(s);
                }
                catch (ArgumentException) { }
            }
            return names;
        }
    }
}
