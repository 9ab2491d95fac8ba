// Stand-in for Unity's Quaternion: it keeps the Euler angles, in degrees, and composes them by adding.
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Euler(new Vector3(x, y, z));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return Euler(axis * angle);
        }
    }
}
