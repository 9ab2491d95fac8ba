/*
 * Base for lobby screens. Start wires the VIP pass button and, when GameConfig has a
 * cross-promotion, downloads its image for the subclass to show. PostStart grants the VIP
 * grandfather reward and shows the VIP card for a newly reached tier. TransitionToSlot downloads a
 * remote machine bundle if needed, records the choice on the persistent LoadTarget and loads the
 * Slot level.
 */
using System.Collections;
using System.Collections.Generic;
using Engine;
using UnityEngine;

/// <summary>
/// What a lobby screen shares: the cross-promotion, the way into a machine and what runs once the
/// lobby is ready.
/// </summary>
public abstract class LobbyBaseBehaviour : MonoBehaviour
{
    public GameObject CreditWinPrefab;
    public DooberEmitter CreditEmitter;
    public tk2dUIItem VIPPassButton;

    protected float ScrollButtonInterval { get; set; }

    public abstract tk2dUIScrollableArea BaseScrollArea { get; }

    public virtual void Start()
    {
        if (VIPPassButton != null)
        {
            // CanShowVIPContent is checked again at click time. The card opens without its intro
            // and animates from the button's position.
            VIPPassButton.OnClick += () =>
            {
                if (VIPMemberDialog.CanShowVIPContent())
                {
                    ShowVIPCard(false, VIPPassButton.transform.position);
                }
            };
        }
        CrossPromotion promo;
        if (TryGetCrossPromo(out promo))
        {
            StartCoroutine(FetchPromoImage(promo));
        }
    }

    private IEnumerator FetchPromoImage(CrossPromotion promo)
    {
        // Runs as a coroutine. On a download error it logs and stops, so ShowPromoImage only
        // receives a fetched texture.
        var www = new WWW(GetPromoImageURL(promo));
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("Couldn't fetch the cross-promo image: " + www.error);
            yield break;
        }
        ShowPromoImage(promo, www.texture);
    }

    protected abstract string GetPromoImageURL(CrossPromotion promo);

    public abstract void ShowPromoImage(CrossPromotion promo, Texture2D texture);

    public abstract void EmitCoinDoobers();

    /// <summary>
    /// Grants the VIP grandfather points once, and shows the VIP card with its intro when the
    /// player has reached a tier not seen before.
    /// </summary>
    protected void PostStart()
    {
        if (!VIPMemberDialog.CanShowVIPContent())
        {
            return;
        }
        VIPMemberDialog.TryGrandFatherReward();
        var user = UserManager.Instance.User;
        var tier = user.CalculateVIPTier();
        // Only a tier above the last seen one shows the intro card. Storing and saving that tier
        // at once keeps the same tier from showing it again.
        if (tier > user.LastSeenVIPTier())
        {
            ShowVIPCard(true, Vector3.zero);
            user.SetLastSeenVIPTier(tier);
            UserManager.Instance.Save();
        }
    }

    private void ShowVIPCard(bool showIntro, Vector3 animateFrom)
    {
        // Needs a UILogic in the scene; the card is queued in its DialogManager rather than shown
        // directly.
        var dialogs = FindObjectOfType<UILogic>().DialogManager;
        var card = dialogs.CreateDialog<VIPMemberDialog>("VIPMemberDialog");
        card.Init(showIntro, animateFrom, UserManager.Instance.User);
        dialogs.Queue(card);
    }

    public static bool TryGetCrossPromo(out CrossPromotion promo)
    {
        promo = GameConfig.Instance.CrossPromotion;
        return promo != null;
    }

    protected void TriggerCrossPromo(CrossPromotion promo)
    {
        // The click is logged before the link opens.
        StatsManager.Instance.LogEvent("crossPromo", new Dictionary<string, object> { { "link", promo.Link } });
        Application.OpenURL(promo.Link);
    }

    /// <summary>
    /// Loads the machine in the Slot level; a remote bundle is downloaded first, with the card
    /// showing its progress.
    /// </summary>
    protected void TransitionToSlot(BundleDescription bundle, DownloadableLobbyCard card)
    {
        StartCoroutine(LoadSlot(bundle, card));
    }

    private IEnumerator LoadSlot(BundleDescription bundle, DownloadableLobbyCard card)
    {
        if (bundle.LoadType == "Remote")
        {
            // A card that is already downloading ends this coroutine, so a second tap starts
            // neither a second download nor a level load.
            if (card.IsRemoteDownloading())
            {
                yield break;
            }
            var loader = new AssetBundleLoader();
            loader.warmCache = true;
            card.ShowDownloadProgress(loader);
            // The coroutine waits for the whole bundle load, passing the machine name plus
            // "Machine", before logging and switching level.
            yield return StartCoroutine(loader.LoadBundle(AssetBundleManager.GetBundleUrl(bundle), bundle.Version, bundle.Name + "Machine"));
            card.EndDownloadProgress();
        }
        StatsManager.Instance.LogEvent("selectMachine", new Dictionary<string, object> { { "machine", bundle.Name } });
        // LoadTarget survives level loads, and its fields carry the chosen machine into the Slot
        // level.
        var target = FindObjectOfType<LoadTarget>();
        target.MachineName = bundle.Name;
        target.LoadType = bundle.LoadType;
        Application.LoadLevel("Slot");
    }

    private void PostCollectionVideo()
    {
        Debug.Log("PostCollectionVideo: no video service here");
    }
}
