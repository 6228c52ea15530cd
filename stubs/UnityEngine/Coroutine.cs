// Stand-in for Unity's coroutines and yield instructions: the state of one running coroutine and what it waits for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        float end = -1f;
        public WaitForSecondsRealtime(float time) { seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (end < 0f) end = Time.unscaledTime + seconds;
                if (Time.unscaledTime < end) return true;
                end = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Coroutine waiter;
        object wait;
        int frame;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Step()
        {
            while (!done)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true;
                    if (waiter != null && waiter.wait == this) waiter.Step();
                    return;
                }
                wait = stack.Peek().Current;
                if (wait is IEnumerator inner) { stack.Push(inner); continue; }
                frame = wait is WaitForEndOfFrame && !PlayerLoop.inFrame ? Time.frameCount + 1 : Time.frameCount;
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                if (wait is Coroutine c) c.waiter = this;
                return;
            }
        }

        internal bool Ready(bool endOfFrame) => wait switch
        {
            WaitForEndOfFrame _ => endOfFrame && Time.frameCount >= frame,
            Coroutine c => !endOfFrame && c.done,
            WaitForSeconds _ => !endOfFrame && Time.frameCount > frame && Time.time >= until,
            _ => !endOfFrame && Time.frameCount > frame,
        };
    }
}
