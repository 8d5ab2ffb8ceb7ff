// Stand-in for UnityEngine.Object (engine host, not rebuilt): the base of every engine object.
// A destroyed object, or a component that was never attached with AddComponent, compares equal to null
// ("fake null") through ==, != and the bool conversion, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _lastId;
        int _id;
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// IDs are handed out on the first call, counting up from 1, so an object's number depends
        /// on when it is first asked for. Unity fixes the ID when the object is created.
        /// </summary>
        public int GetInstanceID()
        {
            if (_id == 0) _id = ++_lastId;
            return _id;
        }

        // Whether the engine side of the object exists: not destroyed (components also need a GameObject).
        internal virtual bool Exists { get { return !destroyed; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && o.Exists; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return Alive(o); }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && !Alive(this);
        }

        public override int GetHashCode() { return GetInstanceID(); }

        public override string ToString()
        {
            return (Alive(this) ? name : "null") + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj)) Host.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored here, and any live object, asset or not, is destroyed.
        /// Unity refuses to destroy an asset without that flag and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (Alive(obj)) Host.DestroyNow(obj);
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        /// <summary>
        /// Here, any GameObject or component marks the root of its hierarchy as kept. Unity only
        /// accepts root GameObjects or their components and logs a warning for anything else.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, instantiateInWorldSpace);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Cloner.Clone(original, null);
            Transform t = Cloner.TransformOf(clone);
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.FindObjects(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.FindObjects(type).ToArray();
        }
    }
}
