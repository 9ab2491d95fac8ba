// Part of the HOTween replacement: the completion callbacks.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();

        public delegate void TweenCallbackWParms(TweenEvent callbackData);
    }
}
