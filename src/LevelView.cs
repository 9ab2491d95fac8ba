using Engine;
using UnityEngine;

/// <summary>
/// Shows the user's level as it changes.
/// </summary>
public class LevelView : MonoBehaviour
{
    public tk2dTextMesh Text;
    private User user;

    public void ListenForChanges(User user)
    {
        this.user = user;
    }

    private void Update()
    {
        if (user != null)
        {
            Text.text = "Level " + user.Level.LevelNum;
        }
    }
}
