// Stand-in for the Unity engine's coroutines: a stack of iterators resumed by the frame loop when their yield is satisfied.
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

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        int yieldFrame;
        Coroutine parent;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            Host.coroutines.Remove(this);
        }

        internal bool Ready
        {
            get
            {
                if (done) return false;
                if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
                if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
                if (waitFor is WWW) return ((WWW)waitFor).isDone;
                if (Time.frameCount <= yieldFrame) return false;
                // Any other yielded value resumes on the next frame here; Unity times
                // WaitForFixedUpdate and WaitForEndOfFrame differently.
                return !(waitFor is WaitForSeconds) || Time.time >= resumeAt;
            }
        }

        // Runs the coroutine until its next yield (or its end).
        internal void Resume()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Stop(); break; }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                waitFor = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                var child = y as Coroutine;
                if (child != null && !child.done) child.parent = this;
                else if (child != null) continue;
                return;
            }
            if (done) return;
            Stop();
            if (parent != null && parent.waitFor == this && !parent.done) parent.Resume();
        }
    }
}
