// Stand-in for Unity's Coroutine: steps an IEnumerator once a frame, waiting on what it yields
// (null, WaitForSeconds, another Coroutine, a WWW) and running nested IEnumerators in place.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private double resumeAt;
        private int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Step(bool first)
        {
            if (!first && (lastFrame == FrameLoop.frame || !Ready()))
            {
                return;
            }
            lastFrame = FrameLoop.frame;
            waitingOn = null;
            try
            {
                while (stack.Count > 0 && !done)
                {
                    var top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator)
                    {
                        stack.Push((IEnumerator)top.Current);
                        continue;
                    }
                    waitingOn = top.Current;
                    if (waitingOn is WaitForSeconds)
                    {
                        resumeAt = FrameLoop.time + ((WaitForSeconds)waitingOn).seconds;
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            done = true;
        }

        private bool Ready()
        {
            if (waitingOn is WaitForSeconds)
            {
                return FrameLoop.time >= resumeAt - 1e-6;
            }
            if (waitingOn is Coroutine)
            {
                return ((Coroutine)waitingOn).done;
            }
            if (waitingOn is WWW)
            {
                return ((WWW)waitingOn).isDone;
            }
            // Any other yielded value, WaitForEndOfFrame included, resumes on the next frame,
            // whereas Unity resumes WaitForEndOfFrame at the end of the same frame.
            return true;
        }
    }
}
