using System.Collections.Generic;
using System.Linq;
using Engine.Config;

namespace Engine
{
    /// <summary>
    /// The machines the player can reach: their bundles, the lobby's pages and carousel, and the
    /// VIP lounge's cards.
    /// </summary>
    public class BundleConfig
    {
        public List<BundleDescription> Bundles = new List<BundleDescription>();
        public List<VIPLoungeConfig> VIPLoungeConfigs = new List<VIPLoungeConfig>();
        public List<LobbyLayoutConfig> LobbyLayouts = new List<LobbyLayoutConfig>();
        public List<LobbyCarouselItem> LobbyCarouselItems = new List<LobbyCarouselItem>();

        public BundleDescription GetBundle(string name, int experiment)
        {
            return Bundles.FirstOrDefault(b => b.Name == name && (b.Variant == null || b.Variant == experiment));
        }

        public List<LobbyLayoutConfig> GetLobbyLayouts(int experiment)
        {
            return LobbyLayouts.Where(l => l.Variant == null || l.Variant == experiment).ToList();
        }
    }
}
