using UnityEngine;

namespace Engine
{
    public class AssetBundleLoader
    {
        public AssetBundle Bundle { get; private set; }
    }
}
