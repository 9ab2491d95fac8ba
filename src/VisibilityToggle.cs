using UnityEngine;

/// <summary>
/// Shows or hides its object by State.
/// </summary>
public class VisibilityToggle : MonoBehaviour
{
    public enum States
    {
        Hidden,
        Visible
    }

    public States State
    {
        get { return gameObject.activeSelf ? States.Visible : States.Hidden; }
        set { gameObject.SetActive(value == States.Visible); }
    }
}
