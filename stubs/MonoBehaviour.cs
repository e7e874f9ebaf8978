// Stand-in for the Unity engine: scripts, coroutines and the yield instructions they wait on.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            EngineHost.Step(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }

        /// <summary>Stops only a routine that was started with this very enumerator.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineHost.coroutines)
            {
                if (co.owner == this && co.routine == routine) co.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines)
            {
                if (co.owner == this) co.done = true;
            }
        }

        /// <summary>Calls the method of that name, private ones too, once time seconds have passed.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((this, methodName, EngineHost.time + time));
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal double wakeAt;
        internal Coroutine waitFor;
        internal int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }
}
