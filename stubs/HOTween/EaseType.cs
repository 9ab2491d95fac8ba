// Part of the HOTween replacement: the easing curves.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseOutQuad,
        EaseOutBounce
    }
}
