using System.Collections.Generic;
using System.Linq;
using Engine.Config;

namespace Engine
{
    /// <summary>
    /// The machines the player can reach: their bundles and the VIP lounge's cards.
    /// </summary>
    public class BundleConfig
    {
        public List<BundleDescription> Bundles = new List<BundleDescription>();
        public List<VIPLoungeConfig> VIPLoungeConfigs = new List<VIPLoungeConfig>();

        public BundleDescription GetBundle(string name, int experiment)
        {
            return Bundles.FirstOrDefault(b => b.Name == name && (b.Variant == null || b.Variant == experiment));
        }
    }
}
