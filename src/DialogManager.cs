/*
 * Instantiates dialogs from prefabs by name and opens queued dialogs one at a time. Queue opens a
 * dialog immediately only when none is current. Each opened dialog's OnClosed calls OpenNext,
 * which opens the next waiting dialog or clears Current.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Makes dialogs from its prefabs by name and opens the queued ones one at a time.
/// </summary>
public class DialogManager : MonoBehaviour
{
    public DialogView[] Prefabs;

    private readonly Queue<DialogView> Waiting = new Queue<DialogView>();
    private DialogView Current;

    public T CreateDialog<T>(string name) where T : DialogView
    {
        var dialog = Instantiate(Prefabs.First(p => p.name == name)) as T;
        dialog.name = name;
        dialog.gameObject.SetActive(false);
        dialog.transform.SetParent(transform, false);
        return dialog;
    }

    public void Queue(DialogView dialog)
    {
        Waiting.Enqueue(dialog);
        if (Current == null)
        {
            OpenNext();
        }
    }

    private void OpenNext()
    {
        Current = Waiting.Count > 0 ? Waiting.Dequeue() : null;
        if (Current != null)
        {
            Current.OnClosed += OpenNext;
            Current.Open();
        }
    }
}
