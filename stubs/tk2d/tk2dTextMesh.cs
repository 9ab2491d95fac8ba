// Stand-in for the 2D Toolkit's tk2dTextMesh: it keeps the text, color and scale; there is no mesh to commit.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public void Commit()
    {
    }
}
