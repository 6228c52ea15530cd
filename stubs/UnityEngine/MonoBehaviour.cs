// Stand-in for Unity's MonoBehaviour: lifecycle messages found by name, coroutines, Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started, startQueued;

        internal void Activate()
        {
            if (destroyed || !go.inHierarchy) return;
            if (!awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake");
                if (destroyed || !go.inHierarchy) return;
            }
            if (!enabledSelf || live) return;
            live = true;
            Messages.Send(this, "OnEnable");
            if (!started && !startQueued) { startQueued = true; PlayerLoop.starts.Add(this); }
        }

        internal void Deactivate(bool stopCoroutines)
        {
            if (live) { live = false; Messages.Send(this, "OnDisable"); }
            if (stopCoroutines) StopAllCoroutines();
        }

        internal void Teardown()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (awoken) Messages.Send(this, "OnDestroy");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.inHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in PlayerLoop.coroutines) if (ReferenceEquals(c.owner, this) && c.root == routine) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in PlayerLoop.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true; }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        /// <summary>
        /// No check on repeatRate here, while Unity's InvokeRepeating throws for a repeat rate of
        /// zero or less.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Timer { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });

        public void CancelInvoke(string methodName = null)
        {
            foreach (var i in PlayerLoop.invokes) if (ReferenceEquals(i.owner, this) && (methodName == null || i.method == methodName)) i.dead = true;
        }

        public bool IsInvoking(string methodName = null) =>
            PlayerLoop.invokes.Exists(i => !i.dead && ReferenceEquals(i.owner, this) && (methodName == null || i.method == methodName));

        public static void print(object message) => Debug.Log(message);
    }

    static class Messages
    {
        sealed class Msg { public MethodInfo method; public bool arg; }
        static readonly Dictionary<(Type, string), Msg> cache = new Dictionary<(Type, string), Msg>();

        static Msg Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var k = type; m == null && k != typeof(MonoBehaviour) && k != typeof(ScriptableObject) && k != typeof(object); k = k.BaseType)
                foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = new Msg { method = mi, arg = mi.GetParameters().Length == 1 }; break; }
            return cache[(type, name)] = m;
        }

        internal static void Send(object target, string name, object value = null)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.arg ? new[] { value } : null, null);
                if (r is IEnumerator e && target is MonoBehaviour b) b.StartCoroutine(e);
            }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }
}
