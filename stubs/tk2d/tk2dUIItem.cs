// Stand-in for the 2D Toolkit's tk2dUIItem: a clickable item; the host's click raises OnClick.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    public void SimulateClick()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
