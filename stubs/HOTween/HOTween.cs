// A small working replacement for the HOTween tween library: tweens run from a behaviour on a
// hidden object kept across levels, so the FrameLoop drives them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();
        private static GameObject driver;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            Add(tweener);
            return tweener;
        }

        internal static void Add(ABSTweenComponent tween)
        {
            if (!driver)
            {
                driver = new GameObject("HOTween");
                driver.hideFlags = HideFlags.HideInHierarchy;
                driver.AddComponent<HOTweenComponent>();
                Object.DontDestroyOnLoad(driver);
            }
            running.Add(tween);
        }

        internal static void Remove(ABSTweenComponent tween)
        {
            running.Remove(tween);
        }

        internal static void Update(float elapsed)
        {
            foreach (var tween in running.ToList())
            {
                var time = elapsed;
                if (tween.killed || tween.Advance(ref time))
                {
                    running.Remove(tween);
                }
            }
        }
    }
}
