using UnityEngine;

/// <summary>
/// The sale's card in the lobby.
/// </summary>
public class SaleLobbyLogic : MonoBehaviour
{
    public tk2dUIItem SaleButton;
}
