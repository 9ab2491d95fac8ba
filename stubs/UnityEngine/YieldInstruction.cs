// Stand-in for Unity's YieldInstruction: what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
