using UnityEngine;

/// <summary>
/// The machine the Slot level is to load, kept across levels.
/// </summary>
public class LoadTarget : MonoBehaviour
{
    public string MachineName;
    public string LoadType;
    public bool IsHighRoller;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
