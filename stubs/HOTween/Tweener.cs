// Part of the HOTween replacement: tweens the named float, Vector3 and Quaternion fields and
// properties of a target by reflection; a Quaternion is tweened by its Euler angles.
using System;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener : ABSTweenComponent
    {
        private readonly object target;
        private readonly float duration;
        private readonly TweenParms parms;
        private object[] from;
        private object[] to;
        private float time;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        internal override void Rewind()
        {
            from = null;
            time = 0f;
        }

        internal override bool Advance(ref float elapsed)
        {
            var unityObject = target as UnityEngine.Object;
            if (killed || (!ReferenceEquals(unityObject, null) && !unityObject))
            {
                killed = true;
                return true;
            }
            if (from == null)
            {
                from = parms.props.Select(p => AsTweened(Get(p.Item1))).ToArray();
                to = parms.props.Select((p, i) => p.Item3 ? Add(from[i], AsTweened(p.Item2)) : AsTweened(p.Item2)).ToArray();
            }
            time += elapsed;
            var end = parms.loops < 0 ? float.MaxValue : duration * parms.loops;
            if (time >= end)
            {
                elapsed = time - end;
                Apply(parms.loops % 2 == 1 || parms.loopType == null ? 1f : 0f);
                killed = true;
                parms.Complete();
                return true;
            }
            elapsed = 0f;
            var loop = duration > 0 ? (int)(time / duration) : 0;
            var t = Ease(duration > 0 ? time / duration - loop : 1f);
            // Any loop type, Restart included, plays odd loops backwards here, unlike HOTween,
            // whose Restart replays each loop from the start.
            Apply(loop % 2 == 1 && parms.loopType != null ? 1f - t : t);
            return false;
        }

        private float Ease(float t)
        {
            switch (parms.ease)
            {
                case EaseType.Linear:
                    return t;
                case EaseType.EaseOutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    // Eases other than Linear and EaseOutBounce all fall back to out-quad here,
                    // unlike HOTween, which implements each one.
                    return -t * (t - 2f);
            }
        }

        private void Apply(float t)
        {
            for (int i = 0; i < from.Length; i++)
            {
                var name = parms.props[i].Item1;
                if (from[i] is float)
                {
                    Set(name, (float)from[i] + ((float)to[i] - (float)from[i]) * t);
                }
                else
                {
                    var value = (Vector3)from[i] + ((Vector3)to[i] - (Vector3)from[i]) * t;
                    Set(name, Member(name).Item2 == typeof(Quaternion) ? (object)Quaternion.Euler(value) : value);
                }
            }
        }

        private static object AsTweened(object value)
        {
            if (value is Quaternion)
            {
                return ((Quaternion)value).eulerAngles;
            }
            return value is Vector3 ? value : (object)Convert.ToSingle(value);
        }

        private static object Add(object a, object b)
        {
            return a is float ? (object)((float)a + (float)b) : (Vector3)a + (Vector3)b;
        }

        private Tuple<MemberInfo, Type> Member(string name)
        {
            var type = target.GetType();
            var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
            {
                return Tuple.Create((MemberInfo)property, property.PropertyType);
            }
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
            return Tuple.Create((MemberInfo)field, field.FieldType);
        }

        private object Get(string name)
        {
            var member = Member(name).Item1;
            return member is PropertyInfo ? ((PropertyInfo)member).GetValue(target) : ((FieldInfo)member).GetValue(target);
        }

        private void Set(string name, object value)
        {
            var member = Member(name).Item1;
            if (member is PropertyInfo)
            {
                ((PropertyInfo)member).SetValue(target, value);
            }
            else
            {
                ((FieldInfo)member).SetValue(target, value);
            }
        }
    }
}
