// Stand-in for Unity's Texture2D: a named image; nothing is decoded.
namespace UnityEngine
{
    public class Texture2D : Object
    {
    }
}
