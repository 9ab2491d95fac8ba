/*
 * Builds the VIP lounge scene. Start checks the required references and VIPConfig, takes the
 * scene's LoadTarget, and creates one card per VIPLoungeConfigs entry from the user's last bundle
 * config, laid out in a row. Each card shows the tier that unlocks it, and the rope at the same
 * index is Visible once the user's tier reaches the card's tier. Clicking a card checks the tier
 * again, then either downloads a remote bundle with LoadSlotAsync or calls TransitionToSlot
 * directly. TransitionToSlot writes the choice onto LoadTarget and loads the Slot scene; the exit
 * button loads LobbyLoader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Engine;

public class VIPLoungeLogic : MonoBehaviour
{
    public tk2dUIItem ExitButton;

    public GameObject LobbyCardHolder;
    public VIPLobbyView LobbyCardView;
    public VIPLoungeCard LoungeCardPrefab;
    public VisibilityToggle[] Ropes;

    /// <summary>
    /// Set from the first LoadTarget found during Start; TransitionToSlot writes through it, so
    /// card clicks rely on Start having completed.
    /// </summary>
    private LoadTarget LoadTarget { get; set; }

	// Use this for initialization
	void Start () 
    {
        if (ExitButton != null)
        {
            ExitButton.OnClick += ExitButton_OnClick;
        }


        // Missing references throw here at start-up instead of failing later on a card click.
        if (LobbyCardHolder == null)
        {
            throw new NullReferenceException("LobbyCardHolder wasn't assigned in VIPLoungeLogic");
        }

        if (LoungeCardPrefab == null)
        {
            throw new NullReferenceException("LoungeCardPrefab wasn't assigned in VIPLoungeLogic");
        }

        VIPConfig vipInfo = PlatformConstants.GetConfig<VIPConfig>();
        if (vipInfo == null)
        {
            throw new NullReferenceException("VIPConfig not defined for VIP Lounge to work");
        }

        // If several LoadTarget objects exist, only the first one returned is used.
        UnityEngine.Object[] loadTargets = GameObject.FindObjectsOfType(typeof(LoadTarget));
        if (loadTargets.Length == 0)
        {
            throw new Exception("No load targets found in VIP Lounge");
        }
        LoadTarget = loadTargets[0] as LoadTarget;

        LobbyCardView.Initialize();

        // The tier index is computed once for the teaser text and ropes; the click handler
        // recomputes it.
        int vipTier = UserManager.Instance.User.CalculateVIPTier();

        BundleConfig bundleConfig = UserManager.Instance.User.LastBundleConfig;
        var cardConfigs = bundleConfig.VIPLoungeConfigs;
        if (cardConfigs != null)
        {
            // Cards go left to right at x = 0, 283, 566 and so on, at a fixed y of 44 under
            // LobbyCardHolder.
            float pos = 0;
            for (int i = 0; i < cardConfigs.Count; i++)
            {
                var cardConfig = cardConfigs[i];
                // Each lounge entry must match a bundle by name; an unmatched MachineName throws,
                // and no further cards are built.
                var bundle = bundleConfig.Bundles.FirstOrDefault(b => b.Name == cardConfig.MachineName);
                if (bundle == null)
                {
                    throw new InvalidOperationException(string.Format("Machine \"{0}\" from VIPLounge tab not found in bundles", cardConfig.MachineName));
                }
                VIPLoungeCard loungeCard = Instantiate(LoungeCardPrefab);
                loungeCard.transform.parent = LobbyCardHolder.transform;
                loungeCard.transform.localPosition = new Vector3(pos, 44f, 0f);
                loungeCard.CardSprite.SetSprite(cardConfig.MachineName);
                pos += 283f;


                // Tier teaser
                int cardTier = cardConfig.UnlockTier - 1;
                // UnlockTier is read as 1-based and turned into a tier index, clamped at 0:
                // UnlockTier 3 gives index 2, and UnlockTier 0 gives 0.
                if (cardTier < 0)
                {
                    cardTier = 0;
                }
                // An index past the configured tiers leaves the icon and caption untouched, but
                // cardTier still decides the rope and the click.
                if (cardTier < vipInfo.Tiers.Length)
                {
                    VIPTier tier = vipInfo.Tiers[cardTier];
                    loungeCard.TierIcon.SetSprite(tier.Name);
                    loungeCard.Text.text = string.Format("Unlocks at {0}", tier.Name);
                    // The caption shows only while the user is below the card's tier; for example,
                    // user tier 1 and card tier 2 show it.
                    loungeCard.Text.gameObject.SetActive(vipTier < cardTier);
                }
                // Ropes pair with cards by position, so cards beyond the end of the Ropes array
                // get no rope.
                if (i < Ropes.Length)
                {
                    Ropes[i].State = (vipTier < cardTier ? VisibilityToggle.States.Hidden : VisibilityToggle.States.Visible);
                }

                // cardConfig, bundle, loungeCard and cardTier are declared inside the loop, so
                // each handler captures its own card's values. The tier is recomputed on click, so
                // points gained since Start count.
                loungeCard.PlayButton.OnClick += () =>
                {
                    if (UserManager.Instance.User.CalculateVIPTier() >= cardTier)
                    {
                        // Only the exact LoadType "Remote" downloads first; any other value goes
                        // straight to the slot using the bundle's own name and type.
                        if (bundle.LoadType == "Remote")
                        {
                            StartCoroutine(LoadSlotAsync(cardConfig.MachineName, loungeCard));
                        }
                        else
                        {
                            TransitionToSlot(bundle.Name, bundle.LoadType);
                        }
                    }
                };
            }
        }
	}

    private void ExitButton_OnClick()
    {
        Application.LoadLevel("LobbyLoader");
    }

    /// <summary>
    /// Ignores a click while this card is already downloading. It looks the bundle up again by name
    /// together with the "Bundles" experiment, and if that lookup fails it only logs and stops.
    /// </summary>
    IEnumerator LoadSlotAsync(string machineName, DownloadableLobbyCard card) 
    {
        if (card.IsRemoteDownloading())
        {
            Debug.Log("Lobby already downloading");
            yield break;
        }
        
        BundleDescription bundle = UserManager.Instance.User.LastBundleConfig.GetBundle(machineName, UserManager.Instance.GetExperiment("Bundles"));
        if(bundle == null)
        {
            Debug.Log("Couldnt find bundle description for slot "+machineName);
            yield break;
        }
        
        AssetBundleLoader loader = new AssetBundleLoader();
        loader.warmCache = true;
        card.ShowDownloadProgress(loader);	  
        
        string url = AssetBundleManager.GetBundleUrl(bundle);      
        // Yielding the nested coroutine suspends here until LoadBundle finishes, so the progress
        // display ends and the scene changes only afterwards.
        yield return StartCoroutine(loader.LoadBundle(url, bundle.Version, machineName + "Machine"));
        card.EndDownloadProgress();
        TransitionToSlot(machineName, bundle.LoadType);
    }
    
    /// <summary>
    /// Logs a selectMachine event, then copies the name, type and high-roller flag onto LoadTarget
    /// before loading Slot. The lounge never passes isHighRoller, so the flag is false from here.
    /// </summary>
    public void TransitionToSlot(string name, string type, bool isHighRoller = false)
    {
        StatsManager.Instance.LogEvent("selectMachine", new Dictionary<string, object> { { "machine", name } });
        Debug.Log("TRANSITIONING TO " + name);
        LoadTarget.MachineName = name;
        LoadTarget.LoadType = type;
        LoadTarget.IsHighRoller = isHighRoller;
        Application.LoadLevel("Slot");
    }
}
