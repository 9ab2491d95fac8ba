using Engine;
using UnityEngine;

/// <summary>
/// The lounge's header: the player's VIP tier.
/// </summary>
public class VIPLobbyView : MonoBehaviour
{
    public tk2dSprite TierIcon;
    public tk2dTextMesh TierText;

    public void Initialize()
    {
        var tier = PlatformConstants.GetConfig<VIPConfig>().Tiers[UserManager.Instance.User.CalculateVIPTier()];
        TierIcon.SetSprite(tier.Name);
        TierText.text = tier.Name;
    }
}
