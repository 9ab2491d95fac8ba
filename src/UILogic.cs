using UnityEngine;

/// <summary>
/// The screen's UI: its dialogs and its options menu.
/// </summary>
public class UILogic : MonoBehaviour
{
    public DialogManager DialogManager;
    public OptionsMenu Menu;

    public OptionsMenu OpenMenu(string source)
    {
        Debug.Log("Options menu opened from " + source);
        Menu.gameObject.SetActive(true);
        return Menu;
    }
}
