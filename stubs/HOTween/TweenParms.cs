// Part of the HOTween replacement: what a tween changes and how.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<Tuple<string, object, bool>> props = new List<Tuple<string, object, bool>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal int loops = 1;
        internal LoopType? loopType;
        private Delegate onComplete;

        public TweenParms Prop(string propName, object endValue)
        {
            return Prop(propName, endValue, false);
        }

        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            props.Add(Tuple.Create(propName, endValue, isRelative));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback function)
        {
            onComplete = function;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms function)
        {
            onComplete = function;
            return this;
        }

        internal void Complete()
        {
            // A callback with parameters is handed an empty TweenEvent, whereas HOTween's
            // TweenEvent carries the tween and its parameters.
            if (onComplete is TweenDelegate.TweenCallback)
            {
                ((TweenDelegate.TweenCallback)onComplete)();
            }
            else if (onComplete != null)
            {
                ((TweenDelegate.TweenCallbackWParms)onComplete)(new TweenEvent());
            }
        }
    }
}
