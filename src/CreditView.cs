/*
 * Shows the user's credits, refreshed every frame once ListenForChanges has supplied a user. While
 * paused, the text keeps its last value.
 */
using Engine;
using UnityEngine;

/// <summary>
/// Shows the user's credits as they change, unless paused.
/// </summary>
public class CreditView : MonoBehaviour
{
    public tk2dTextMesh Text;
    private User user;
    private bool paused;

    public void ListenForChanges(User user)
    {
        this.user = user;
        Update();
    }

    public void PauseUpdates()
    {
        paused = true;
    }

    public void ResumeUpdates()
    {
        paused = false;
    }

    private void Update()
    {
        if (user != null && !paused)
        {
            Text.text = Util.CreditFormat(user.Credits);
        }
    }
}
