// Stand-in for Unity's Animator and AnimationCurve: named states of given length whose events reach the GameObject as messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEventInfo
    {
        public float time;
        public string functionName;
        public object parameter;
    }

    public class AnimatorState
    {
        public string name;
        public float length = 1f;
        public bool loop;
        public List<AnimationEventInfo> events = new List<AnimationEventInfo>();
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => this.name == name;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        static readonly List<Animator> all = new List<Animator>();

        public List<AnimatorState> states = new List<AnimatorState>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed { get; set; } = 1f;
        AnimatorState current;
        float time;
        int plays;
        Dictionary<string, float> values = new Dictionary<string, float>();

        public Animator() { all.Add(this); }

        public Animator AddState(string name, float length, bool loop = false, params (float time, string function)[] events)
        {
            var s = new AnimatorState { name = name, length = length, loop = loop };
            foreach (var e in events) s.events.Add(new AnimationEventInfo { time = e.time, functionName = e.function });
            s.events.Sort((a, b) => a.time.CompareTo(b.time));
            states.Add(s);
            if (current == null) current = s;
            return this;
        }

        public void Rebind()
        {
            values = new Dictionary<string, float>();
            Enter(states.Count > 0 ? states[0] : null, 0f);
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        /// <summary>
        /// The layer is ignored, and an unknown state name is silently skipped, where Unity logs a
        /// warning.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            AnimatorState s = states.Find(x => x.name == stateName);
            if (s != null) Enter(s, float.IsInfinity(normalizedTime) ? 0f : normalizedTime * s.length);
        }

        void Enter(AnimatorState s, float at)
        {
            current = s;
            time = at;
            plays++;
        }

        /// <summary>
        /// A trigger here plays the state of the same name at once, and ResetTrigger does nothing;
        /// Unity's triggers are parameters that transitions consume.
        /// </summary>
        public void SetTrigger(string name) => Play(name);
        public void ResetTrigger(string name) { }
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => values.TryGetValue(name, out float v) ? (int)v : 0;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0f;
        public void SetBool(string name, bool value) => values[name] = value ? 1f : 0f;
        public bool GetBool(string name) => values.TryGetValue(name, out float v) && v != 0f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current == null ? default :
            new AnimatorStateInfo { name = current.name, length = current.length, normalizedTime = current.length > 0f ? time / current.length : 1f };

        internal static void UpdateAll(float dt)
        {
            all.RemoveAll(a => a == null);
            int n = all.Count;
            for (int i = 0; i < n; i++)
            {
                Animator a = all[i];
                if (a.current != null && a.enabled && a.speed > 0f && a.gameObject.activeInHierarchy) a.Advance(dt * a.speed);
            }
        }

        void Advance(float d)
        {
            AnimatorState s = current;
            float len = s.length, from = time;
            time += d;
            if (s.events.Count == 0 || len <= 0f) return;
            int started = plays;
            if (!s.loop)
            {
                if (from < len) Fire(s, from, Math.Min(time, len), time >= len, started);
                return;
            }
            float a = from % len, rest = d;
            while (rest > 0f && plays == started)
            {
                if (a + rest < len) { Fire(s, a, a + rest, false, started); break; }
                Fire(s, a, len, false, started);
                rest -= len - a;
                a = 0f;
            }
        }

        void Fire(AnimatorState s, float from, float to, bool includeEnd, int started)
        {
            foreach (AnimationEventInfo e in s.events.ToArray())
            {
                if (plays != started || this == null) return;
                if (e.time >= from && (e.time < to || (includeEnd && e.time <= to)))
                    gameObject.SendMessage(e.functionName, e.parameter);
            }
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        /// <summary>
        /// This gives a straight line, but Unity's EaseInOut has flat tangents at both keys. A
        /// quarter of the way along, Unity's curve gives about 0.156 of the range, against 0.25
        /// here.
        /// </summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            Linear(timeStart, valueStart, timeEnd, valueEnd);

        /// <summary>
        /// Keys are joined by straight lines because Keyframe has no tangents here, while Unity
        /// follows each key's tangents.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t < keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
