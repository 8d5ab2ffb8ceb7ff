// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (engine host, not rebuilt): a component belongs
// to one GameObject and hands the GameObject's lookups on to it; a Behaviour can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject _gameObject;

        internal void Attach(GameObject go) { _gameObject = go; }

        internal override bool Exists { get { return !destroyed && _gameObject != null && !_gameObject.destroyed; } }

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject?.transform; } }

        public override string name
        {
            get { return _gameObject?.name; }
            set { if (_gameObject != null) _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            // Forwards to GameObject.tag, which in this stub accepts any string, unlike Unity,
            // which throws when the tag is not defined in the tag manager.
            set { _gameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return _gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }

        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }

        public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }

        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }

        public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }

        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentsInChildren(type, includeInactive); }

        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

        public T[] GetComponentsInParent<T>() { return _gameObject.GetComponentsInParent<T>(); }

        public T[] GetComponentsInParent<T>(bool includeInactive) { return _gameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }

        public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }

        public void BroadcastMessage(string methodName, object parameter) { _gameObject.BroadcastMessage(methodName, parameter); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, parameter, options); }

        public void SendMessageUpwards(string methodName) { _gameObject.SendMessageUpwards(methodName); }

        public void SendMessageUpwards(string methodName, object value) { _gameObject.SendMessageUpwards(methodName, value); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.EnabledChanged(this, value);
            }
        }

        internal void SetEnabledQuietly(bool value) { _enabled = value; }

        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
