/*
 * Builds a bundle's URL from the base URL, the bundle name and ".zip".
 */
namespace Engine
{
    public static class AssetBundleManager
    {
        public static string GetBundleUrl(BundleDescription bundle)
        {
            return GameConfig.Instance.AssetBundleBaseURL + bundle.Name + ".zip";
        }
    }
}
