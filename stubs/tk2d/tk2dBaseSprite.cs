// Stand-in for the 2D Toolkit's tk2dBaseSprite: it keeps the sprite's name, color and scale.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}
