// Part of the HOTween replacement: the behaviour whose Update advances the running tweens.
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            HOTween.Update(Time.deltaTime);
        }
    }
}
