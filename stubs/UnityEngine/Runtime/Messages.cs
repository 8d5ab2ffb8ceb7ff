// Stand-in for the engine's message dispatch (engine host, not rebuilt): script methods found by name through
// reflection, private ones included, the most derived declaration first; exceptions thrown by a message are
// logged and do not stop the caller, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds a script's message method by name, searching from the most derived type up through its
    /// bases. It caches the result per type and name, including a miss. Invoke, Call and Send then
    /// run that method with one argument converted to its parameter type.
    /// </summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(Flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                cache[(type, name)] = found;
                return found;
            }
        }

        // Calls a message method if the script has one; returns what it returned.
        internal static object Invoke(Component target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            return m == null ? null : Call(target, m, arg);
        }

        internal static object Call(Component target, string name, object arg, bool logMissing)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                if (logMissing) Debug.LogError("Method '" + name + "' not found on " + target.GetType().Name);
                return null;
            }
            return Call(target, m, arg);
        }

        static object Call(Component target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
                return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }

        internal static void Send(IEnumerable<GameObject> objects, string name, object value, SendMessageOptions options)
        {
            int received = 0;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.Exists || !go.activeInHierarchy) continue;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    MethodInfo m = Find(b.GetType(), name);
                    if (m == null || b.destroyed) continue;
                    received++;
                    Call(b, m, value);
                }
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
