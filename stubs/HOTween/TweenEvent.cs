// Part of the HOTween replacement: what a callback with parameters is handed.
namespace Holoville.HOTween.Core
{
    public class TweenEvent
    {
    }
}
