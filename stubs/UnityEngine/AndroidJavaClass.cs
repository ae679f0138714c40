// Stand-in for the Unity engine (UnityEngine.AndroidJavaClass): the Java class is looked up as the
// .NET class of the same full name (the stand-ins in stubs/Sdk), and CallStatic calls its public
// static method of that name by reflection, as JNI would call the Java one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        static readonly Dictionary<string, Type> found = new Dictionary<string, Type>();
        readonly Type type;

        /// <summary>Throws, as Unity does on a missing Java class (java.lang.ClassNotFoundException), when no such class is loaded.</summary>
        public AndroidJavaClass(string className)
        {
            type = Find(className);
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, typeof(void), args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = Call(methodName, typeof(T), args);
            if (r == null) return default(T);
            if (r is T) return (T)r;
            return (T)Convert.ChangeType(r, typeof(T));
        }

        /// <summary>The method of that name taking as many arguments; among several, the one the arguments and return type fit.</summary>
        object Call(string methodName, Type returns, object[] args)
        {
            if (args == null) args = new object[] { null };
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(x => x.Name == methodName && !x.IsGenericMethodDefinition && x.GetParameters().Length == args.Length)
                .OrderByDescending(x => Fits(x, args))
                .ThenByDescending(x => returns == typeof(void) ? x.ReturnType == typeof(void) : x.ReturnType != typeof(void))
                .FirstOrDefault();
            if (m == null)
                throw new Exception("java.lang.NoSuchMethodError: no static method with name='" + methodName + "' and " + args.Length + " arguments in class " + type.FullName);
            ParameterInfo[] ps = m.GetParameters();
            object[] pass = new object[args.Length];
            for (int i = 0; i < args.Length; i++) pass[i] = Pass(args[i], ps[i].ParameterType);
            try { return m.Invoke(null, pass); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static bool Fits(MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                Type p = ps[i].ParameterType;
                if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        static object Pass(object arg, Type p)
        {
            if (arg == null || p.IsInstanceOfType(arg)) return arg;
            if (arg is IConvertible && (p.IsPrimitive || p == typeof(string))) return Convert.ChangeType(arg, p);
            return arg;
        }

        /// <summary>The class among the loaded assemblies, then among the assemblies they reference (a reference is only loaded when first used).</summary>
        static Type Find(string className)
        {
            Type t;
            if (found.TryGetValue(className, out t)) return t;
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            t = loaded.Select(a => a.GetType(className, false)).FirstOrDefault(x => x != null);
            if (t == null)
            {
                HashSet<string> seen = new HashSet<string>(loaded.Select(a => a.GetName().Name));
                Queue<Assembly> queue = new Queue<Assembly>(loaded.Where(a => !Framework(a.GetName().Name)));
                while (t == null && queue.Count > 0)
                    foreach (AssemblyName n in queue.Dequeue().GetReferencedAssemblies())
                    {
                        if (Framework(n.Name) || !seen.Add(n.Name)) continue;
                        Assembly a;
                        try { a = Assembly.Load(n); } catch (Exception) { continue; }
                        queue.Enqueue(a);
                        t = a.GetType(className, false);
                        if (t != null) break;
                    }
            }
            if (t != null) found[className] = t;
            return t;
        }

        static bool Framework(string name)
        {
            return name == "mscorlib" || name == "netstandard" || name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal);
        }
    }
}
