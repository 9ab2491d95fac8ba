// Stand-in for Unity's AudioClip: a named sound; nothing is decoded.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
