namespace Engine
{
    public static class SlotLoader
    {
        /// <summary>
        /// The loader that last loaded a machine's bundle, null before any.
        /// </summary>
        public static AssetBundleLoader LatestLoader { get; set; }
    }
}
