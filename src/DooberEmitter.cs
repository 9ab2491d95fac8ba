using UnityEngine;

/// <summary>
/// Marks where coin doobers fly out from.
/// </summary>
public class DooberEmitter : MonoBehaviour
{
}
