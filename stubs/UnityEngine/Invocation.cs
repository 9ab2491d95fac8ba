// Part of the Unity stand-in: one pending Invoke or InvokeRepeating, called by method name.
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Invocation
    {
        internal readonly MonoBehaviour owner;
        internal readonly float rate;
        internal double due;
        private readonly MethodInfo method;

        internal Invocation(MonoBehaviour owner, string methodName, float delay, float rate)
        {
            this.owner = owner;
            this.rate = rate;
            due = FrameLoop.time + delay;
            method = FrameLoop.FindMethod(owner.GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
            }
        }

        internal void Call()
        {
            if (method != null)
            {
                method.Invoke(owner, null);
            }
        }
    }
}
