// Stand-in for the Unity engine: coroutines and what they yield (YieldInstruction, Coroutine, WaitFor*, AsyncOperation).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // Every operation here finishes at once (scene loads, unloading).
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is only 0 or 1, following isDone; in Unity it takes values in between
        /// while an operation loads, and holds at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        internal AsyncOperation(bool done) { isDone = done; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        int readyFrame;
        double resumeAt;
        bool atEndOfFrame;
        object waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        // Runs up to the next yield and notes what that yield waits for.
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || done)
            {
                done = true;
                // Those waiting on this one go on at once, as in Unity.
                foreach (Coroutine co in EngineLoop.coroutines.ToArray())
                    if (co.waitFor == this && co.Ready(false)) co.Step();
                return;
            }

            object y = routine.Current;
            readyFrame = Time.frameCount + 1;
            resumeAt = 0;
            atEndOfFrame = false;
            waitFor = null;
            if (y is WaitForSeconds) resumeAt = Time.now + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame)
            {
                atEndOfFrame = true;
                if (EngineLoop.BeforeEndOfFrame) readyFrame = Time.frameCount;
            }
            else if (y is Coroutine || y is CustomYieldInstruction || y is AsyncOperation || y is WWW) waitFor = y;
            else if (y is IEnumerator) waitFor = owner.Begin((IEnumerator)y, null);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || endOfFrame != atEndOfFrame || Time.frameCount < readyFrame || Time.now < resumeAt - 1e-6) return false;
            if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
            if (waitFor is CustomYieldInstruction) return !((CustomYieldInstruction)waitFor).keepWaiting;
            if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
            if (waitFor is WWW) return ((WWW)waitFor).isDone;
            return true;
        }
    }
}
