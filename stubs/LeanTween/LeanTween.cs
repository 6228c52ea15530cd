// Stands in for the LeanTween tweening library: real tweens advanced once per frame by the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only these eases exist here, while LeanTween's enum has many more, such as easeOutElastic and
/// easeOutBounce.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInCirc, easeInBack, easeOutBack, punch }

public class LTDescr
{
    enum Loop { None, Clamp, PingPong }

    public int id;
    internal GameObject obj;
    internal bool hasObj, dead;
    internal Action begin;
    internal Action<float> set;
    internal Func<float, float> valueOf;
    float time, delay, elapsed;
    int loops = 1, passes;
    bool started, backwards, ignoreTimeScale;
    Loop loop;
    LeanTweenType ease = LeanTweenType.linear;
    Action onComplete;
    Action<object> onCompleteObj;
    object onCompleteParam;
    Action<float> onUpdate;

    internal LTDescr(GameObject obj, float time)
    {
        this.obj = obj;
        hasObj = !ReferenceEquals(obj, null);
        this.time = time;
    }

    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    // The optional parameter keeps `delegate { }` bound to the Action overload.
    public LTDescr setOnComplete(Action<object> a, object param = null) { onCompleteObj = a; if (param != null) onCompleteParam = param; return this; }
    public LTDescr setOnCompleteParam(object p) { onCompleteParam = p; return this; }
    public LTDescr setOnUpdate(Action<float> a) { onUpdate = a; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setIgnoreTimeScale(bool b) { ignoreTimeScale = b; return this; }
    /// <summary>
    /// The flag is ignored here, and alpha and color tweens change one component only; LeanTween
    /// uses it to choose whether those tweens also reach child objects.
    /// </summary>
    public LTDescr setRecursive(bool b) { return this; }
    public LTDescr setEase(LeanTweenType t) { ease = t; return this; }
    public LTDescr setEaseLinear() { return setEase(LeanTweenType.linear); }
    public LTDescr setEaseInBack() { return setEase(LeanTweenType.easeInBack); }
    public LTDescr setEaseInCirc() { return setEase(LeanTweenType.easeInCirc); }
    public LTDescr setEaseInCubic() { return setEase(LeanTweenType.easeInCubic); }
    public LTDescr setEaseOutBack() { return setEase(LeanTweenType.easeOutBack); }
    public LTDescr setEaseOutCubic() { return setEase(LeanTweenType.easeOutCubic); }
    public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }
    public LTDescr setEaseInOutQuad() { return setEase(LeanTweenType.easeInOutQuad); }
    public LTDescr setEasePunch() { return setEase(LeanTweenType.punch); }
    // loops <= 0 means forever; a ping-pong loop is one trip there and back.
    public LTDescr setLoopClamp() { return setLoopClamp(-1); }
    public LTDescr setLoopClamp(int n) { loop = Loop.Clamp; loops = n; return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    public LTDescr setLoopPingPong(int n) { loop = Loop.PingPong; loops = n; return this; }
    public LTDescr setLoopCount(int n) { if (loop == Loop.None) loop = Loop.Clamp; loops = n; return this; }

    // Returns true when the tween is finished.
    internal bool Advance()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 1e-4f)
                return false;
            started = true;
            dt = -delay;
            begin?.Invoke();
        }
        elapsed += dt;
        float r = time > 0f && elapsed < time - 1e-4f ? elapsed / time : 1f;
        float v = Ease(ease, backwards ? 1f - r : r);
        set?.Invoke(v);
        onUpdate?.Invoke(valueOf != null ? valueOf(v) : v);
        if (r < 1f)
            return false;
        passes++;
        int total = loop == Loop.PingPong ? loops * 2 : loops;
        if (loop != Loop.None && (loops <= 0 || passes < total))
        {
            elapsed = time > 0f ? elapsed - time : 0f;
            if (loop == Loop.PingPong)
                backwards = !backwards;
            return false;
        }
        return true;
    }

    internal void Complete()
    {
        onComplete?.Invoke();
        onCompleteObj?.Invoke(onCompleteParam);
    }

    static float Ease(LeanTweenType t, float x)
    {
        const float s = 1.70158f;
        switch (t)
        {
            case LeanTweenType.easeInQuad: return x * x;
            case LeanTweenType.easeOutQuad: return 1f - (1f - x) * (1f - x);
            case LeanTweenType.easeInOutQuad: return x < 0.5f ? 2f * x * x : 1f - 2f * (1f - x) * (1f - x);
            case LeanTweenType.easeInCubic: return x * x * x;
            case LeanTweenType.easeOutCubic: return 1f - (1f - x) * (1f - x) * (1f - x);
            case LeanTweenType.easeInCirc: return 1f - (float)Math.Sqrt(1f - x * x);
            case LeanTweenType.easeInBack: return x * x * ((s + 1f) * x - s);
            case LeanTweenType.easeOutBack: { float y = x - 1f; return y * y * ((s + 1f) * y + s) + 1f; }
            // Punch is a decaying sine here, while LeanTween samples a keyframed curve, so values
            // differ during the tween; for example x = 0.5 gives 1.2 · 0.5 · sin(1.5π) = −0.6
            // here.
            case LeanTweenType.punch: return 1.2f * (1f - x) * (float)Math.Sin(x * Math.PI * 3.0);
            default: return x;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId;

    internal static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.dead)
                continue;
            if (d.hasObj && d.obj == null)
            {
                Drop(d);
                continue;
            }
            if (d.Advance())
            {
                Drop(d);
                d.Complete();
            }
        }
    }

    internal static void Reset()
    {
        foreach (LTDescr d in tweens)
            d.dead = true;
        tweens.Clear();
    }

    static void Drop(LTDescr d)
    {
        d.dead = true;
        tweens.Remove(d);
    }

    static LTDescr Add(GameObject obj, float time, Action begin, Action<float> set)
    {
        LTDescr d = new LTDescr(obj, time) { id = ++nextId, begin = begin, set = set };
        tweens.Add(d);
        return d;
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
    static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
    static Color Lerp(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }

    public static LTDescr delayedCall(float delayTime, Action callback) { return Add(null, delayTime, null, null).setOnComplete(callback); }
    public static LTDescr delayedCall(float delayTime, Action<object> callback) { return Add(null, delayTime, null, null).setOnComplete(callback); }
    public static LTDescr delayedCall(GameObject obj, float delayTime, Action callback) { return Add(obj, delayTime, null, null).setOnComplete(callback); }

    public static LTDescr scale(GameObject obj, Vector3 to, float time)
    {
        Transform t = obj.transform;
        Vector3 from = Vector3.zero;
        return Add(obj, time, () => from = t.localScale, v => t.localScale = Lerp(from, to, v));
    }

    public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return scale(rt.gameObject, to, time); }

    public static LTDescr moveLocal(GameObject obj, Vector3 to, float time)
    {
        Transform t = obj.transform;
        Vector3 from = Vector3.zero;
        return Add(obj, time, () => from = t.localPosition, v => t.localPosition = Lerp(from, to, v));
    }

    public static LTDescr move(GameObject obj, Vector3 to, float time)
    {
        Transform t = obj.transform;
        Vector3 from = Vector3.zero;
        return Add(obj, time, () => from = t.position, v => t.position = Lerp(from, to, v));
    }

    public static LTDescr moveX(RectTransform rt, float to, float time)
    {
        float from = 0f;
        return Add(rt.gameObject, time, () => from = rt.anchoredPosition.x, v =>
        {
            Vector2 p = rt.anchoredPosition;
            p.x = from + (to - from) * v;
            rt.anchoredPosition = p;
        });
    }

    public static LTDescr size(RectTransform rt, Vector2 to, float time)
    {
        Vector2 from = Vector2.zero;
        return Add(rt.gameObject, time, () => from = rt.sizeDelta, v => rt.sizeDelta = Lerp(from, to, v));
    }

    // Rotation is applied as the change in angle since the last frame, so a clamp restart turns back to the start.
    static LTDescr Rotate(GameObject obj, float add, float time, Action<float> turn)
    {
        float done = 0f;
        return Add(obj, time, null, v =>
        {
            turn(add * v - done);
            done = add * v;
        });
    }

    public static LTDescr rotateAround(GameObject obj, Vector3 axis, float add, float time)
    {
        Transform t = obj.transform;
        return Rotate(obj, add, time, a => t.RotateAround(t.position, axis, a));
    }

    public static LTDescr rotateAroundLocal(GameObject obj, Vector3 axis, float add, float time)
    {
        Transform t = obj.transform;
        return Rotate(obj, add, time, a => t.localRotation = t.localRotation * Quaternion.AngleAxis(a, axis));
    }

    public static LTDescr alphaCanvas(CanvasGroup cg, float to, float time)
    {
        float from = 0f;
        return Add(cg.gameObject, time, () => from = cg.alpha, v => cg.alpha = from + (to - from) * v);
    }

    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        Graphic g = rt.GetComponent<Graphic>();
        if (g == null)
            return alphaCanvas(rt.GetComponent<CanvasGroup>(), to, time);
        float from = 0f;
        return Add(rt.gameObject, time, () => from = g.color.a, v =>
        {
            Color c = g.color;
            c.a = from + (to - from) * v;
            g.color = c;
        });
    }

    public static LTDescr color(RectTransform rt, Color to, float time)
    {
        Graphic g = rt.GetComponent<Graphic>();
        Color from = to;
        return Add(rt.gameObject, time, () => from = g.color, v => g.color = Lerp(from, to, v));
    }

    public static LTDescr value(GameObject obj, float from, float to, float time)
    {
        LTDescr d = Add(obj, time, null, null);
        d.valueOf = v => from + (to - from) * v;
        return d;
    }

    public static void cancel(GameObject obj)
    {
        foreach (LTDescr d in tweens.ToArray())
            if (d.hasObj && ReferenceEquals(d.obj, obj))
                Drop(d);
    }

    public static void cancel(int id)
    {
        LTDescr d = tweens.Find(x => x.id == id);
        if (d != null)
            Drop(d);
    }

    public static void cancelAll()
    {
        Reset();
    }

    public static bool isTweening(GameObject obj)
    {
        return tweens.Exists(d => d.hasObj && ReferenceEquals(d.obj, obj));
    }
}
