// Stand-in for UnityEngine's coroutines: `yield return null` waits a frame, WaitForSeconds a time,
// a nested IEnumerator runs to its end, a Coroutine or AsyncOperation until it is done. A
// coroutine ends when it is stopped or its object is destroyed.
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

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        long frameWaited = -1;
        double resumeAt;
        object waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        bool Waiting => waitingOn switch
        {
            Coroutine c => !c.done,
            AsyncOperation op => !op.isDone,
            _ => Engine.frame <= frameWaited || Engine.now + 1e-6 < resumeAt,
        };

        internal void Step()
        {
            while (!done && !owner.destroyed && !Waiting)
            {
                waitingOn = null;
                var top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Engine.LogException(e);
                    done = true;
                    break;
                }
                if (done || owner.destroyed)
                    break;
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        stack.Push(nested);
                        break;
                    case WaitForSeconds wait:
                        resumeAt = Engine.now + wait.seconds;
                        frameWaited = Engine.frame;
                        break;
                    case YieldInstruction instruction:
                        waitingOn = instruction;
                        break;
                    default:
                        frameWaited = Engine.frame;
                        break;
                }
            }
            if (owner.destroyed)
                done = true;
        }
    }
}
