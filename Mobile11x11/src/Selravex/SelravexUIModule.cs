// The maker's UI module: a mounted piece of UI with its name and its named elements.
using System;
using UnityEngine;

public class SelravexUIModule : MonoBehaviour
{
    /// <summary>
    /// The module's named descendants: Get&lt;T&gt;(name) gives the component T of the one named so,
    /// the indexer its transform.
    /// </summary>
    public class ElementList
    {
        private readonly Transform _root;

        public ElementList(Transform root)
        {
            _root = root;
        }

        public Transform this[string name]
        {
            get { return Find(_root, name); }
        }

        public T Get<T>(string name) where T : Component
        {
            Transform element = Find(_root, name);
            return element != null ? element.GetComponent<T>() : null;
        }

        private static Transform Find(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = Find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    [NonSerialized]
    public string ModuleName;

    private ElementList _elements;

    public ElementList Elements
    {
        get
        {
            if (_elements == null)
            {
                _elements = new ElementList(transform);
            }
            return _elements;
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
