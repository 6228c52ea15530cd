// Stand-in for Unity's player loop: runs a frame (Start, Update, timers, coroutines, LateUpdate, tweens, animators, triggers) and unloads the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal sealed class Timer { public MonoBehaviour owner; public string method; public float at, repeat; public bool dead; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> assets = new List<ScriptableObject>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Action> posts = new List<Action>();
        internal static bool inFrame, dirty;

        public static void Post(Action action) => posts.Add(action);

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (int i = 0, n = (int)Math.Ceiling(seconds / dt - 1e-4); i < n; i++) Frame(dt);
        }

        public static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.frameCount++;
            inFrame = true;
            var ps = posts.ToArray();
            posts.Clear();
            foreach (var a in ps) Guard(a);
            Input.BeginFrame();
            Flush();
            while (starts.Count > 0)
            {
                var ss = starts.ToArray();
                starts.Clear();
                foreach (var m in ss)
                {
                    m.startQueued = false;
                    if (m.started || !m.live) continue;
                    m.started = true;
                    Messages.Send(m, "Start");
                }
                Flush();
            }
            Each("Update");
            foreach (var t in invokes.ToArray())
            {
                if (t.dead || Time.time < t.at) continue;
                if (t.repeat > 0f) t.at += t.repeat; else t.dead = true;
                Messages.Send(t.owner, t.method);
            }
            invokes.RemoveAll(t => t.dead);
            Flush();
            Resume(false);
            Each("LateUpdate");
            Guard(LeanTween.Update);
            // Animators advance after LateUpdate here, while Unity updates animation between
            // Update and LateUpdate.
            Guard(() => Animator.UpdateAll(Time.deltaTime));
            // Triggers are checked once a frame after LateUpdate, while Unity checks them in its
            // fixed physics step before Update; no FixedUpdate message is sent here.
            Guard(Collider.CheckTriggers);
            Flush();
            Resume(true);
            Input.EndFrame();
            inFrame = false;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        static void Each(string message)
        {
            foreach (var m in behaviours.ToArray()) if (m.started && m.live) Messages.Send(m, message);
            Flush();
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray()) if (!c.done && c.Ready(endOfFrame)) c.Step();
            coroutines.RemoveAll(c => c.done);
            Flush();
        }

        internal static void Flush()
        {
            while (doomed.Count > 0)
            {
                var d = doomed.ToArray();
                doomed.Clear();
                foreach (var o in d) Object.DestroyImmediate(o);
            }
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(m => m.destroyed);
            assets.RemoveAll(s => s.destroyed);
        }

        public static void SendToAll(string message, object value = null)
        {
            foreach (var g in objects.ToArray()) if (g.inHierarchy) g.SendMessage(message, value);
        }

        public static void Unload()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parentT is null) Object.DestroyImmediate(g);
            foreach (var g in objects.ToArray()) Object.DestroyImmediate(g);
            foreach (var s in assets.ToArray()) Object.DestroyImmediate(s);
            objects.Clear();
            behaviours.Clear();
            assets.Clear();
            starts.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            posts.Clear();
            inFrame = dirty = false;
            LeanTween.Reset();
            Input.Reset();
            Time.Reset();
            Application.Reset();
            Billing.Store.SetPaidForTest(false);
            Notifications.LocalNotifications.Scheduled.Clear();
        }
    }
}
