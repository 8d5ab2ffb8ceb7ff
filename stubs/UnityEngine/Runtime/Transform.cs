// Stand-in for UnityEngine.Transform (engine host, not rebuilt): a real position/rotation/scale hierarchy.
// Each transform keeps its local values; world values are composed up the parent chain (non-uniform scale
// under rotation is not skewed). Children keep their sibling order.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        Vector3 _localPosition = new Vector3(0f, 0f, 0f);
        Quaternion _localRotation = new Quaternion(0f, 0f, 0f, 1f);
        Vector3 _localScale = new Vector3(1f, 1f, 1f);

        internal Transform() { }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }

        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }

        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : Mul(_parent.rotation, _localRotation); }
            set { _localRotation = _parent == null ? value : Mul(Inverse(_parent.rotation), value); }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 localEulerAngles
        {
            get { return ToEuler(_localRotation); }
            set { _localRotation = FromEuler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return ToEuler(rotation); }
            set { rotation = FromEuler(value); }
        }

        public Vector3 right { get { return Rotate(rotation, new Vector3(1f, 0f, 0f)); } }

        public Vector3 up { get { return Rotate(rotation, new Vector3(0f, 1f, 0f)); } }

        public Vector3 forward { get { return Rotate(rotation, new Vector3(0f, 0f, 1f)); } }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t._parent != null) t = t._parent;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent)) return;
            for (Transform t = parent; t != null; t = t._parent)
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("A transform cannot be parented to its own child");
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            else Host.RemoveRoot(gameObject);
            _parent = parent;
            if (_parent != null) _parent.children.Add(this);
            else if (!gameObject.isTemplate) Host.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                _localScale = _parent == null ? worldScale : Scale(worldScale, Invert(_parent.lossyScale));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Host.ActiveChanged(gameObject, nowActive);
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws its own exception for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.gameObject.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t._parent)
                if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        List<Transform> Siblings() { return _parent != null ? _parent.children : null; }

        public int GetSiblingIndex()
        {
            return _parent != null ? _parent.children.IndexOf(this) : Host.RootIndex(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            if (_parent == null) { Host.MoveRoot(gameObject, index); return; }
            List<Transform> list = _parent.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray()) child.SetParent(null, true);
        }

        /// <summary>
        /// This walks a copy of the children, so reparenting or destroying children inside a
        /// foreach neither skips nor repeats any of them, unlike Unity, whose enumerator reads the
        /// live child list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToArray())
                foreach (Transform t in child.SelfAndDescendants())
                    yield return t;
        }

        Vector3 LocalToParent(Vector3 p) { return Add(_localPosition, Rotate(_localRotation, Scale(_localScale, p))); }

        Vector3 ParentToLocal(Vector3 p)
        {
            return Scale(Invert(_localScale), Rotate(Inverse(_localRotation), Sub(p, _localPosition)));
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = LocalToParent(position);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            return ParentToLocal(_parent == null ? position : _parent.InverseTransformPoint(position));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

        public Vector3 TransformDirection(Vector3 direction) { return Rotate(rotation, direction); }

        public Vector3 InverseTransformDirection(Vector3 direction) { return Rotate(Inverse(rotation), direction); }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion r = FromEuler(eulerAngles);
            if (relativeTo == Space.Self) _localRotation = Mul(_localRotation, r);
            else rotation = Mul(r, rotation);
        }

        // Vector and rotation arithmetic kept here on the fields, so the hierarchy needs nothing beyond them.
        static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        static Vector3 Invert(Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);
        }

        static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            // v' = v + 2w (q x v) + 2 q x (q x v)
            float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        // Euler angles in degrees, applied Z, then X, then Y, as the engine does.
        internal static Quaternion FromEuler(Vector3 e)
        {
            double k = Math.PI / 360.0;
            Quaternion qx = new Quaternion((float)Math.Sin(e.x * k), 0f, 0f, (float)Math.Cos(e.x * k));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(e.y * k), 0f, (float)Math.Cos(e.y * k));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(e.z * k), (float)Math.Cos(e.z * k));
            return Mul(Mul(qy, qx), qz);
        }

        internal static Vector3 ToEuler(Quaternion q)
        {
            double m12 = 2.0 * (q.y * q.z - q.w * q.x);
            double x, y, z;
            if (Math.Abs(m12) < 0.99999)
            {
                x = Math.Asin(-m12);
                y = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
                z = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
            }
            else
            {
                x = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
                y = Math.Atan2(-2.0 * (q.x * q.z - q.w * q.y), 1.0 - 2.0 * (q.y * q.y + q.z * q.z));
                z = 0;
            }
            return new Vector3(Deg(x), Deg(y), Deg(z));
        }

        static float Deg(double radians)
        {
            double d = radians * 180.0 / Math.PI % 360.0;
            if (d < 0) d += 360.0;
            if (d > 359.9995 || d == 0) d = 0;
            return (float)d;
        }
    }
}
