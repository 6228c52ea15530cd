// Stand-in for Unity's GameObject: components, activation and the lifecycle messages it sends, SendMessage, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inHierarchy, dying;
        bool self;
        Transform t;
        /// <summary>
        /// Any string is accepted, while Unity rejects tags not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept, while Unity allows only 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, Array.Find(components, IsTransform) ?? typeof(Transform), true)
        {
            inHierarchy = true;
            foreach (var c in components) if (!IsTransform(c)) AddComponent(c);
        }

        internal GameObject(string name, Type transformType, bool active)
        {
            objName = name;
            self = active;
            Attach(transformType);
            PlayerLoop.objects.Add(this);
        }

        static bool IsTransform(Type c) => typeof(Transform).IsAssignableFrom(c);

        public Transform transform => t;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => inHierarchy;
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Refresh();
        }

        internal void Refresh()
        {
            var p = t.parentT;
            bool now = self && !dying && (p is null || p.gameObject.inHierarchy);
            if (now == inHierarchy) return;
            inHierarchy = now;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m) { if (now) m.Activate(); else m.Deactivate(true); }
            foreach (var ch in t.children.ToArray()) ch.gameObject.Refresh();
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (t is null) t = (Transform)c;
            if (c is MonoBehaviour m) PlayerLoop.behaviours.Add(m);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// DisallowMultipleComponent is not checked, so a second copy is added where Unity refuses
        /// it.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!IsTransform(r.m_Type0) && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            var c = Attach(type);
            if (inHierarchy && c is MonoBehaviour m) m.Activate();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T r) return r;
            return default;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components) if (c is T r) l.Add(r);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !inHierarchy) return default;
            foreach (var c in components) if (c is T r) return r;
            foreach (var ch in t.children)
            {
                var r = ch.gameObject.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }

        void Collect<T>(List<T> l, bool all)
        {
            if (!all && !inHierarchy) return;
            foreach (var c in components) if (c is T r) l.Add(r);
            foreach (var ch in t.children) ch.gameObject.Collect(l, all);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray()) if (c is MonoBehaviour) Messages.Send(c, methodName, value);
        }

        internal void Kill()
        {
            t.Link(null, false);
            dying = true;
            Refresh();
            Dispose();
        }

        void Dispose()
        {
            foreach (var c in components.ToArray()) if (c is MonoBehaviour m) m.Teardown();
            foreach (var ch in t.children.ToArray()) ch.gameObject.Dispose();
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            PlayerLoop.dirty = true;
        }
    }
}
