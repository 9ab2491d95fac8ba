// Stand-in for Unity's MonoBehaviour: coroutines and invokes, run by the FrameLoop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            FrameLoop.coroutines.Add(coroutine);
            coroutine.Step(true);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in FrameLoop.coroutines)
            {
                if (coroutine.routine == routine)
                {
                    coroutine.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            FrameLoop.invokes.Add(new Invocation(this, methodName, time, 0f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            FrameLoop.invokes.Add(new Invocation(this, methodName, time, repeatRate));
        }
    }
}
