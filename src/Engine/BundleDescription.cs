namespace Engine
{
    /// <summary>
    /// A machine's bundle: a "Remote" one is downloaded before the machine loads. Variant, when
    /// set, is the "Bundles" experiment bucket it is for, as in LobbyLayoutConfig.
    /// </summary>
    public class BundleDescription
    {
        public string Name;
        public string LoadType;
        public int Version;
        public int? Variant;
    }
}
