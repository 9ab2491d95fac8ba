using System;
using Engine;
using UnityEngine;

/// <summary>
/// The options menu; its music toggle mutes or unmutes the music and tells who listens.
/// </summary>
public class OptionsMenu : MonoBehaviour
{
    public tk2dUIItem MusicToggle;
    public tk2dUIItem CloseButton;

    public event Action OnSoundSettingsChanged;

    private void Start()
    {
        MusicToggle.OnClick += () =>
        {
            UserManager.Instance.User.MuteMusic = !UserManager.Instance.User.MuteMusic;
            UserManager.Instance.Save();
            if (OnSoundSettingsChanged != null)
            {
                OnSoundSettingsChanged();
            }
        };
        CloseButton.OnClick += () => gameObject.SetActive(false);
    }
}
