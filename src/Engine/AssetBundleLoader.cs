/*
 * Downloads one bundle as a coroutine, going through the cache by version when warmCache is set,
 * and reports progress while it runs. On success, with the named asset present, the loader becomes
 * SlotLoader.LatestLoader. On a download error or a missing asset it logs and stops before that
 * step.
 */
using System.Collections;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Downloads a machine's bundle; warmCache keeps it in the cache by its version.
    /// </summary>
    public class AssetBundleLoader
    {
        public bool warmCache;
        private WWW www;

        public AssetBundle Bundle { get; private set; }

        public float Progress
        {
            // Progress stays 0 until LoadBundle starts.
            get { return www == null ? 0f : www.progress; }
        }

        public IEnumerator LoadBundle(string url, int version, string assetName)
        {
            www = warmCache ? WWW.LoadFromCacheOrDownload(url, version) : new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("Couldn't download " + url + ": " + www.error);
                yield break;
            }
            Bundle = www.assetBundle;
            if (Bundle.LoadAsset(assetName) == null)
            {
                Debug.LogError(assetName + " not found in " + url);
                yield break;
            }
            SlotLoader.LatestLoader = this;
        }
    }
}
