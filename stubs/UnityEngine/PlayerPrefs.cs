// Stand-in for the Unity engine (UnityEngine.PlayerPrefs, JsonUtility): the preferences as one JSON
// file, playerprefs.json, under Application.persistentDataPath; JsonUtility hands on to
// Newtonsoft.Json with Unity's serialisation rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Kept in memory, read from the file on first use and written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? "", "playerprefs.json"); } }

        /// <summary>The stored values, (re)read when persistentDataPath has changed since they were loaded.</summary>
        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = null;
                if (File.Exists(path))
                {
                    try { values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path, Encoding.UTF8)); }
                    catch (JsonException e) { Debug.LogError("PlayerPrefs: unreadable " + path + ": " + e.Message); }
                }
                if (values == null) values = new Dictionary<string, string>();
                loadedFrom = path;
                return values;
            }
        }

        /// <summary>The stored string, or "" when the key is not there, as Unity answers.</summary>
        public static string GetString(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) && v != null ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        /// <summary>Writes every value to the file (through a temporary file, so a crash leaves the old one whole).</summary>
        public static void Save()
        {
            Dictionary<string, string> v = Values;
            string path = FilePath, dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(v, Formatting.Indented), new UTF8Encoding(false));
            File.Move(tmp, path, true);
        }
    }

    /// <summary>
    /// Unity's JsonUtility on Newtonsoft.Json: public fields and [SerializeField] non-public ones; no
    /// properties, static, readonly or [NonSerialized] fields, no dictionaries, nested lists,
    /// delegates, system structs (TimeSpan, DateTime) or references to UnityEngine objects; nested
    /// classes only when [Serializable]. Null strings, lists and nested classes are written empty (a
    /// nested class as newly constructed), as Unity never holds them null. FromJson makes its objects
    /// without running their constructors (AppData: "Loading from JSON skips the private
    /// constructor"), so a field absent from the JSON keeps its type's default.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContracts(),
            Formatting = Formatting.None,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        sealed class UnityContracts : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType) contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> list = new List<MemberInfo>();
                List<Type> chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && !(typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly); t = t.BaseType)
                    chain.Insert(0, t);
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Field(f.FieldType))
                            list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                FieldInfo f = (FieldInfo)member;
                p.Readable = true;
                p.Writable = true;
                p.ValueProvider = new NeverNull(p.ValueProvider, f.FieldType);
                return p;
            }

            static bool Field(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
                return Element(t);
            }

            static bool Element(Type t)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                if (typeof(Object).IsAssignableFrom(t) || t.IsArray || t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
                if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
                return t.IsSerializable && !IsSystem(t);
            }

            static bool IsSystem(Type t)
            {
                return t.Assembly == typeof(object).Assembly || t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.", StringComparison.Ordinal));
            }
        }

        /// <summary>Hands out "" / an empty list or array / a fresh object where a field holds null.</summary>
        sealed class NeverNull : IValueProvider
        {
            readonly IValueProvider inner;
            readonly Type type;
            internal NeverNull(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }

            public void SetValue(object target, object value) { inner.SetValue(target, value); }

            public object GetValue(object target)
            {
                object v = inner.GetValue(target);
                if (v != null) return v;
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                if (typeof(IList).IsAssignableFrom(type)) return Activator.CreateInstance(type);
                if (!type.IsValueType) return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                return null;
            }
        }
    }
}
