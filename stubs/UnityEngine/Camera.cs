// Stand-in for Unity's Camera: main is the first camera in the scene; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }
}
