// Stand-in for Unity's Component and Behaviour: the link to the GameObject, component lookups, enabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        /// <summary>
        /// Still returns the object after this component is destroyed, where Unity throws.
        /// </summary>
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
        public bool CompareTag(string tag) => go.CompareTag(tag);

        internal void Kill()
        {
            if (this is MonoBehaviour m) { m.Deactivate(true); m.Teardown(); }
            destroyed = true;
            go.components.Remove(this);
            PlayerLoop.dirty = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour m) { if (value) m.Activate(); else m.Deactivate(false); }
            }
        }

        public bool isActiveAndEnabled => enabledSelf && go.inHierarchy;
    }
}
