// Stand-in for the Unity engine: coroutine handles and the yield instructions.
// A coroutine may yield: null (next frame), WaitForSeconds (scaled time), WaitForEndOfFrame,
// a nested IEnumerator (runs it to its end), a Coroutine (waits for it), an AsyncOperation,
// or any object that implements IEngineWait (WWW does) or has a public bool property `isDone`
// (waits until it is true). Anything else waits one frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Stand-in only: an object a coroutine can yield to wait until IsDone is true.</summary>
    public interface IEngineWait
    {
        bool IsDone { get; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly string methodName;
        internal bool done;
        internal object waitOn;         // what the top of the stack yielded last
        internal float waitUntil;       // for WaitForSeconds
        internal int lastRunFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame => waitOn is WaitForEndOfFrame;

        /// <summary>True when the thing the coroutine waits on is over.</summary>
        internal bool Ready(bool endOfFrame)
        {
            object w = waitOn;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= waitUntil;
            if (w is Coroutine c) return c.done;
            if (w is IEngineWait ew) return ew.IsDone;
            var p = w.GetType().GetProperty("isDone", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(w);
            return true;
        }

        /// <summary>Runs the coroutine until its next wait or its end.</summary>
        internal void Advance()
        {
            lastRunFrame = Time.frameCount;
            while (!done)
            {
                if (stack.Count == 0) { done = true; break; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    done = true;
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    waitOn = null;
                    if (stack.Count == 0) { done = true; break; }
                    continue;   // the outer routine goes on at once, as in the engine
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitOn = y;
                if (y is WaitForSeconds ws) waitUntil = Time.time + ws.m_Seconds;
                break;
            }
            if (done)
            {
                Engine.coroutines.Remove(this);
                // a coroutine waiting on this one goes on in the same frame, as in the engine
                foreach (var w in Engine.coroutines.ToArray())
                    if (!w.done && ReferenceEquals(w.waitOn, this)) w.Advance();
            }
        }
    }
}
