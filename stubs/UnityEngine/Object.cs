// Stand-in for Unity's Object: name, the rule that a destroyed object equals null, Instantiate (deep clone), Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objName;

        public string name
        {
            get => this is Component c ? c.gameObject.objName : objName;
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null ? !Alive(b) : b is null ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, position, rotation);

        public static void Destroy(Object obj) { if (Alive(obj)) PlayerLoop.doomed.Add(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!Alive(obj)) return;
            if (obj is GameObject g) g.Kill();
            else if (obj is Component c) c.Kill();
            else
            {
                if (obj is ScriptableObject) { Messages.Send(obj, "OnDisable"); Messages.Send(obj, "OnDestroy"); }
                obj.destroyed = true;
                PlayerLoop.dirty = true;
            }
        }

        /// <summary>
        /// This method does nothing in this stub, unlike Unity, which keeps the target alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in PlayerLoop.objects)
            {
                if (!g.inHierarchy) continue;
                if (g is T gt) return gt;
                var c = g.GetComponent<T>();
                if (c is not null) return c;
            }
            foreach (var s in PlayerLoop.assets) if (s is T st && !s.destroyed) return st;
            return null;
        }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is not GameObject && original is not Component)
            {
                var o = (Object)New(original.GetType());
                map[original] = o;
                CopyFields(original, o, map);
                o.name = original.name + "(Clone)";
                return o is ScriptableObject so ? ScriptableObject.Register(so) : o;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var pairs = new List<Component>();
            var root = CloneTree(src, map, pairs);
            foreach (var c in pairs)
            {
                var d = (Component)map[c];
                CopyFields(c, d, map);
                if (c is Behaviour b) ((Behaviour)d).enabledSelf = b.enabledSelf;
            }
            root.name = src.name + "(Clone)";
            Transform rt = root.transform, st = src.transform;
            if (position.HasValue) { rt.lp = position.Value; rt.lr = rotation.Value; }
            else if (parent is null || worldStays) { rt.lp = st.position; rt.lr = st.rotation; }
            if (parent is not null) rt.Link(parent, worldStays);
            root.Refresh();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<Component> pairs)
        {
            Transform st = s.transform;
            var g = new GameObject(s.objName, st.GetType(), s.activeSelf) { tag = s.tag, layer = s.layer };
            Transform gt = g.transform;
            gt.lp = st.lp; gt.lr = st.lr; gt.ls = st.ls;
            map[s] = g;
            map[st] = gt;
            pairs.Add(st);
            foreach (var c in s.components)
                if (!ReferenceEquals(c, st)) { map[c] = g.Attach(c.GetType()); pairs.Add(c); }
            foreach (var ch in st.children)
            {
                Transform ct = CloneTree(ch.gameObject, map, pairs).transform;
                ct.parentT = gt;
                gt.children.Add(ct);
            }
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Every instance field not marked NonSerialized is gathered here, including private fields
        /// without SerializeField. Instantiate therefore copies state that Unity's Instantiate,
        /// which copies only serialized fields, would not carry over to the clone.
        /// </summary>
        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var f)) return f;
            var l = new List<FieldInfo>();
            for (var k = t; k != typeof(Object) && k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour)
                && k != typeof(Transform) && k != typeof(ScriptableObject) && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
                foreach (var fi in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!fi.IsDefined(typeof(NonSerializedAttribute), false)) l.Add(fi);
            return fieldCache[t] = l.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType()))
            {
                var v = f.GetValue(src);
                if (v is IEnumerable && v is not string && v is not Array && !IsList(v.GetType()) && (v.GetType().Namespace ?? "").StartsWith("System")) continue;
                f.SetValue(dst, Remap(v, map));
            }
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        static bool Deep(Type t) => !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System") && !(t.IsValueType && t.Namespace == "UnityEngine");

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool Leaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && !Deep(t));

        static object Remap(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: case string: return v;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // Delegates are copied here, and any that target a cloned object are rebound to
                // its copy. Unity does not serialize delegate fields, so its Instantiate does not
                // carry them over.
                case Delegate d:
                    Delegate r = null;
                    foreach (var x in d.GetInvocationList())
                        r = Delegate.Combine(r, x.Target is Object xt && map.TryGetValue(xt, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x);
                    return r;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a && a.Rank == 1)
            {
                var c = (Array)a.Clone();
                map[v] = c;
                if (!Leaf(t.GetElementType())) for (int i = 0; i < c.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
                return c;
            }
            if (IsList(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (var e in (IList)v) l.Add(Remap(e, map));
                return l;
            }
            if (!Deep(t)) return v;
            var n = New(t);
            if (!t.IsValueType) map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
    }
}
