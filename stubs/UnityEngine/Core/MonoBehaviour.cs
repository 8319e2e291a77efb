// Stand-in for the Unity engine: MonoBehaviour (coroutines and Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        // Runs the routine at once up to its first yield, then once per frame (EngineLoop).
        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindReceiver(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)Messages.Invoke(m, this, value);
            return routine == null ? null : Begin(routine, methodName);
        }

        internal Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!Alive(this) || retired || go.asset || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineLoop.coroutines)
                if (co.owner == this && co.routine == routine) co.done = true;
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineLoop.coroutines)
                if (co.owner == this && co.methodName == methodName) co.done = true;
        }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new Invocation(this, methodName, Time.now + time, 0)); }
        /// <summary>
        /// The repeat rate goes into the queue unchecked, so zero or less is accepted here; Unity
        /// throws for a repeat rate that is not above a small positive minimum.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.invokes.Add(new Invocation(this, methodName, Time.now + time, repeatRate));
        }
        public void CancelInvoke() { CancelInvoke(null); }
        public void CancelInvoke(string methodName)
        {
            foreach (Invocation inv in EngineLoop.invokes)
                if (inv.owner == this && (methodName == null || inv.methodName == methodName)) inv.cancelled = true;
        }
        public bool IsInvoking() { return IsInvoking(null); }
        public bool IsInvoking(string methodName)
        {
            foreach (Invocation inv in EngineLoop.invokes)
                if (!inv.cancelled && inv.owner == this && (methodName == null || inv.methodName == methodName)) return true;
            return false;
        }
    }

    internal sealed class Invocation
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly float repeatRate;
        internal double at;
        internal bool cancelled;

        internal Invocation(MonoBehaviour owner, string methodName, double at, float repeatRate)
        {
            this.owner = owner;
            this.methodName = methodName;
            this.at = at;
            this.repeatRate = repeatRate;
        }
    }
}
