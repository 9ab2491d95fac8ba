// Stand-in for Unity's Quaternion: it keeps the Euler angles, in degrees from 0 to 360, and composes them by adding.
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
            return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        private static float Wrap(float degrees)
        {
            return (degrees % 360f + 360f) % 360f;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return Euler(axis * angle);
        }
    }
}
