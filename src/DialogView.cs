using System;
using UnityEngine;

/// <summary>
/// A dialog the DialogManager opens; closing it destroys it.
/// </summary>
public class DialogView : MonoBehaviour
{
    public event Action OnClosed;

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        Destroy(gameObject);
        if (OnClosed != null)
        {
            OnClosed();
        }
    }
}
