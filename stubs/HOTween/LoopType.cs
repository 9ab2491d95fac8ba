// Part of the HOTween replacement: a yoyo loop runs there and back.
namespace Holoville.HOTween
{
    public enum LoopType
    {
        Yoyo
    }
}
