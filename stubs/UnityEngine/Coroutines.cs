// Stand-in for the Unity engine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A coroutine steps a stack of enumerators, so a yielded IEnumerator runs nested; Ready lets
    /// Host resume it no sooner than the next frame once its wait ends, and Stop at once resumes
    /// coroutines waiting on it.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame = -1;
        internal bool done;

        internal bool Ready => frame != Host.frameCount && wait switch
        {
            WaitForSeconds _ => Time.time >= until - 1e-4f,
            Coroutine c => c.done,
            AsyncOperation a => a.isDone,
            _ => true
        };

        internal void Resume()
        {
            frame = Host.inFrame ? Host.frameCount : Host.frameCount - 1;
            while (!done)
            {
                if (stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                return;
            }
        }

        internal void Stop()
        {
            if (done) return;
            done = true;
            Host.routines.Remove(this);
            foreach (Coroutine c in Host.routines.ToArray())
                if (c.wait == this && !c.done) c.Resume();
        }
    }
}
