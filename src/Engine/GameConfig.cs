using System.Collections.Generic;
using Engine.Config;

namespace Engine
{
    /// <summary>
    /// The game's settings, from the GameConfig resource.
    /// </summary>
    public class GameConfig
    {
        private static GameConfig instance;

        public static GameConfig Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = PlatformConstants.GetConfig<GameConfig>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Where the machine bundles are served; a relative file:// path is under the program's folder.
        /// </summary>
        public string AssetBundleBaseURL;
        public ManagedGameConfig ManagedGameConfig = new ManagedGameConfig();
        public List<WheelReward> WheelRewards = new List<WheelReward>();
        public Dictionary<string, double> WheelRewardPayouts = new Dictionary<string, double>();
        public List<string> ProgressiveJackpotConfigs = new List<string>();
        public CrossPromotion CrossPromotion;
        public Sale Sale;
        public List<VIPLevelPoints> VIPPoints;
    }
}
