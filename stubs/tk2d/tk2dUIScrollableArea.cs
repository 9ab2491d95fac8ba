// Stand-in for the 2D Toolkit's tk2dUIScrollableArea: the content container and its measures.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public float PageSize;
    public float ContentLength;
}
