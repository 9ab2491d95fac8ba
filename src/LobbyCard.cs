using Engine;
using UnityEngine;

/// <summary>
/// A machine's card; Bundle is the machine it opens.
/// </summary>
public class LobbyCard : MonoBehaviour
{
    public BundleDescription Bundle;
}
