// Stand-in for the engine's object cloning and serialization rules (engine host, not rebuilt), behind
// Object.Instantiate. Cloning a GameObject copies its hierarchy (name of the root + "(Clone)", tag, layer, active
// state, local position/rotation/scale) and its components with their serialized fields; references to objects
// inside the cloned hierarchy are pointed at their copies, others are kept. The clone then gets Awake/OnEnable.
// Serialized fields are Unity's: public or [SerializeField], not [NonSerialized], readonly, static, or of a type
// the engine does not serialize. The other stand-ins (assemblies UnityEngine, NGUI, Plugins) keep their state
// in plain fields, so all of their fields are copied, except those marked [NonSerialized] (run-time state).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly HashSet<string> StandInAssemblies = new HashSet<string> { "UnityEngine", "NGUI", "Plugins" };
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsStandIn(Type t) { return StandInAssemblies.Contains(t.Assembly.GetName().Name); }

        // Fields kept by prefabs and copied by Instantiate, from the most derived type down to the engine's bases.
        internal static FieldInfo[] Fields(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                     && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Flags))
                        if (!f.IsLiteral && (IsStandIn(t) ? !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) : IsSerialized(f)))
                            list.Add(f);
                return cache[type] = list.ToArray();
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        internal static bool IsSerializableType(Type t)
        {
            Type element = ElementType(t);
            if (element != null) return ElementType(element) == null && IsSerializableType(element);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsAbstract || t.IsInterface || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            // Every struct in the UnityEngine namespace counts as serialized here. Unity
            // serializes only its built-in ones, such as Vector3, Color or Rect, and not, for
            // instance, RaycastHit.
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        internal static bool IsSerializableClass(Type t)
        {
            return !t.IsValueType && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && ElementType(t) == null && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static readonly object Keep = new object();

        // The copy of a field value for a clone: Object references re-pointed through map, lists and arrays and
        // serializable classes copied, plain values kept; Keep for what the engine would not copy.
        internal static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field value stays null here. Unity's serializer has no null for a field of a
            // serializable class, so it gives the clone a new default instance instead.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return o != null && map.TryGetValue(o, out Object copy) ? copy : value;
            Type t = value.GetType();
            if (t.IsValueType) return value;
            if (value is Delegate d)
            {
                if (d.Target is Object target && map.TryGetValue(target, out Object newTarget) && d.GetInvocationList().Length == 1)
                    return Delegate.CreateDelegate(t, newTarget, d.Method);
                return value;
            }
            if (depth > 8) return Keep;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object v = CloneValue(array.GetValue(i), map, depth + 1);
                    if (v != Keep) result.SetValue(v, i);
                }
                return result;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    object v = CloneValue(item, map, depth + 1);
                    list.Add(v == Keep ? null : v);
                }
                return list;
            }
            if (IsSerializableClass(t) || IsStandIn(t) && !typeof(IEnumerable).IsAssignableFrom(t))
            {
                // New builds the value's run-time type, so a derived instance keeps its class.
                // Unity's serializer, without SerializeReference, rebuilds it as the field's
                // declared type and drops the derived fields.
                object result = New(t);
                CopyFields(value, result, map, depth + 1);
                return result;
            }
            return Keep;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = CloneValue(f.GetValue(from), map, depth);
                if (v != Keep) f.SetValue(to, v);
            }
        }
    }

    internal static class Cloner
    {
        internal static Transform TransformOf(Object o)
        {
            return (o as GameObject)?.transform ?? (o as Component)?.transform;
        }

        internal static Object Clone(Object original, Transform parent, bool instantiateInWorldSpace = false)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object asset = (Object)Serialization.New(original.GetType());
                Serialization.CopyFields(original, asset, new Dictionary<Object, Object>(), 0);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    Serialization.CopyFields(c, pair.Value, map, 0);
            Host.BeginDefer();
            try
            {
                foreach (Transform t in clone.transform.SelfAndDescendants()) t.gameObject.isTemplate = false;
                if (parent != null)
                {
                    clone.transform.SetParent(parent, false);
                    if (instantiateInWorldSpace)
                    {
                        clone.transform.position = source.transform.position;
                        clone.transform.rotation = source.transform.rotation;
                    }
                }
                else
                {
                    Host.AddRoot(clone);
                    clone.transform.localPosition = source.transform.position;
                    clone.transform.localRotation = source.transform.rotation;
                }
            }
            finally { Host.EndDefer(clone); }
            return original is Component comp ? (Object)map[comp] : clone;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Serialization.New(c.GetType());
                cc.Attach(copy);
                if (c is Behaviour b) ((Behaviour)cc).SetEnabledQuietly(b.enabled);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(ct, false);
            }
            return copy;
        }
    }
}
