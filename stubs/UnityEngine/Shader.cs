// Stand-in for Unity's Shader: found by name; nothing is compiled.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
