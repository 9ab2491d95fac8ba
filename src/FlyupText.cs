using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A text that rises from a point and goes.
/// </summary>
public class FlyupText : MonoBehaviour
{
    public tk2dTextMesh Text;

    public void Fire(string text, Vector3 position)
    {
        Text.text = text;
        Text.Commit();
        transform.position = position;
        HOTween.To(transform, 2f, new TweenParms().Prop("position", new Vector3(0f, 100f, 0f), true).OnComplete(() => Destroy(gameObject)));
    }
}
