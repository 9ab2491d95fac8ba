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
    }
}
