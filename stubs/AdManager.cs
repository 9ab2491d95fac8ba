// Stand-in for the ad network, which is not rebuilt: an ad is ready only when the host or a test says so.
namespace Engine
{
    public class AdManager
    {
        public static readonly AdManager Instance = new AdManager();

        public bool HasFullScreenAdReady { get; set; }

        public bool EligableForWatchToEarn()
        {
            return HasFullScreenAdReady;
        }
    }
}
