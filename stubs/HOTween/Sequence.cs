// Part of the HOTween replacement: tweens, callbacks and intervals run one after another.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class Sequence : ABSTweenComponent
    {
        private readonly List<object> items = new List<object>();
        private readonly int loops = 1;
        private int index;
        private int loop;
        private float waited;

        public Sequence()
        {
        }

        public Sequence(SequenceParms parms)
        {
            loops = parms.loops;
        }

        public void Append(Tweener tweener)
        {
            HOTween.Remove(tweener);
            items.Add(tweener);
        }

        public void AppendCallback(TweenDelegate.TweenCallback callback)
        {
            items.Add(callback);
        }

        public void AppendInterval(float duration)
        {
            items.Add(duration);
        }

        public void Play()
        {
            HOTween.Add(this);
        }

        internal override void Rewind()
        {
            index = 0;
            waited = 0f;
            foreach (var item in items)
            {
                if (item is ABSTweenComponent)
                {
                    ((ABSTweenComponent)item).killed = false;
                    ((ABSTweenComponent)item).Rewind();
                }
            }
        }

        internal override bool Advance(ref float elapsed)
        {
            while (!killed)
            {
                if (index >= items.Count)
                {
                    loop++;
                    if (loops >= 0 && loop >= loops)
                    {
                        return true;
                    }
                    Rewind();
                    if (elapsed <= 0f)
                    {
                        return false;
                    }
                }
                var item = items[index];
                if (item is TweenDelegate.TweenCallback)
                {
                    ((TweenDelegate.TweenCallback)item)();
                }
                else if (item is float)
                {
                    waited += elapsed;
                    if (waited < (float)item)
                    {
                        elapsed = 0f;
                        return false;
                    }
                    elapsed = waited - (float)item;
                    waited = 0f;
                }
                else if (!((Tweener)item).Advance(ref elapsed))
                {
                    return false;
                }
                index++;
            }
            return true;
        }
    }
}
