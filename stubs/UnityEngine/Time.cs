// Stand-in for Unity's Time: the FrameLoop sets the step; inside FixedUpdate deltaTime is the fixed step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }
    }
}
