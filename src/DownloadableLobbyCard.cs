using Engine;
using UnityEngine;

/// <summary>
/// A card that shows the download of its machine's bundle while it runs.
/// </summary>
public class DownloadableLobbyCard : LobbyCard
{
    public tk2dTextMesh ProgressText;
    private AssetBundleLoader loader;

    public bool IsRemoteDownloading()
    {
        return loader != null;
    }

    public void ShowDownloadProgress(AssetBundleLoader loader)
    {
        this.loader = loader;
        ProgressText.gameObject.SetActive(true);
        Update();
    }

    public void EndDownloadProgress()
    {
        loader = null;
        ProgressText.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (loader != null)
        {
            ProgressText.text = string.Format("{0:p0}", loader.Progress);
        }
    }
}
