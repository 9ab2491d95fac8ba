/*
 * Drives the paged lobby screen. On Start it builds one LobbyPage per lobby layout, taken from the
 * user's bundle config for their "Bundles" experiment, and places the pages one page-width apart
 * in PageContainer. Start also wires the page buttons, carousel, credit and level views, menu and
 * watch-to-earn button. A coroutine counts down to the next daily bonus, showing watch-to-earn in
 * place of the bonus button when an ad is ready, and switches to a bouncing "Ready" state once the
 * wheel machine allows a spin. Clicking the bonus either collects coins directly or opens a wheel
 * overlay that hides the lobby UI, spins to the machine's chosen reward and returns. A
 * once-per-second tick cycles shimmer, card-shine and booster effects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Engine;
using Engine.Machine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class LobbyOrthoLogic : LobbyBaseBehaviour
{
    public LobbyCarousel Carousel;
    public tk2dUIItem NextPageButton;
    public tk2dUIItem PrevPageButton;
    public tk2dUIItem DailyBonusButton;
    public tk2dUIItem WatchToEarnButton;
    public tk2dUIItem MenuButton;
    public DooberEmitter DailyBonusCoinEmitter;
    public GameObject DailyBonusAnimationPrefab;
    public FlyupText FlyupTextPrefab;
    public LobbyPage LobbyPagePrefab;
    public Transform PageContainer;
    public tk2dUIScrollableArea ScrollArea;
    public CreditView CreditView;
    public LevelView LevelView;
    public LobbyWheel LobbyWheelPrefab;
    public Transform WheelContainer;
    public GameObject UIContainer; // Contains all the UI except the daily bonus wheel, toggled when necessary.

    public tk2dTextMesh DailyBonusText;
    public tk2dTextMesh WatchToEarnTimerText;
    public tk2dSprite DailyBonusImage;

    public AudioClip Music; // Background music
    
    // VFX
    public GameObject DailyBonusVFX; // Shinies around collection box
    public GameObject BackgroundShimmerVFX; // Horizontal shimmer
    public GameObject GiftingVFX; // VFX around gift button
    public GameObject VIPVFX; // VFX around vip pass

    private AudioSource BackgroundMusic { get; set; }
    private List<LobbyLayoutConfig> Layouts { get; set; }
    private int CurrentPageIndex { get; set; }
    /// <summary>
    /// Pages are stored by layout index; UpdateLobbyVFX picks one per tick to shine.
    /// </summary>
    private LobbyPage[] AllPages { get; set; }

    // Is the pagecontainer animating?
    private bool AnimatingPage { get; set; }

    // References to GameObjects for the daily bonus
    private LobbyWheel WheelInstance { get; set; }	
    /// <summary>
    /// Decides whether a spin is allowed and produces its result. The countdown also uses it to
    /// decide readiness, even in coin-collect mode.
    /// </summary>
    private LobbyDailyBonusWheelMachine WheelMachine { get; set; }

    public override tk2dUIScrollableArea BaseScrollArea
    {
        get
        {
            return this.ScrollArea;
        }
    }

    /// <summary>
    /// Width of one lobby page in world units, set in Start. Page placement, scroll length and the
    /// page buttons all step by this value.
    /// </summary>
    private float PageUnitWidth { get; set; }
    private tk2dCamera TK2DCamera { get; set; }
    private UILogic UI { get; set; }
    /// <summary>
    /// The endless bounce on the bonus image; it is killed each time the countdown restarts, so
    /// only one runs at a time.
    /// </summary>
    private Sequence DailyBonusBounce { get; set; }
    /// <summary>
    /// Counts VFX ticks; the shimmer slot, shimmer position, page to shine and booster toggles are
    /// all derived from it by modulo.
    /// </summary>
    private int VFXTick { get; set; }
    /// <summary>
    /// Shimmer instances created once in Start; the tick only moves and toggles them.
    /// </summary>
    private GameObject[] VFXShimmerPool { get; set; }

    // Use this for initialization
    public override void Start()
    {
        // Base setup runs first, and PostStart is called at the very end of this method.
        base.Start();

        this.UI = FindObjectOfType<UILogic>();

        var bundleExperimentID = UserManager.Instance.GetExperiment("Bundles");
        this.Layouts = UserManager.Instance.User.LastBundleConfig.GetLobbyLayouts(bundleExperimentID);
        this.TK2DCamera = Camera.main.GetComponent<tk2dCamera>();
        // For example, a native width of 1024 with an orthographic size of 2 gives 512 units per
        // page.
        this.PageUnitWidth = this.TK2DCamera.nativeResolutionWidth / this.TK2DCamera.CameraSettings.orthographicSize;
        this.InitProgressives ();

        // spawn all the paged out
        this.AllPages = new LobbyPage[this.Layouts.Count];

        for (var i = 0; i < this.Layouts.Count; i++)
        {
            var page = Instantiate(this.LobbyPagePrefab);
            page.transform.parent = this.PageContainer;

            page.Populate(this.Layouts[i]);
            // Page i sits at x = i * PageUnitWidth, so page 0 is at the container origin and later
            // pages lie to the right.
            page.transform.localPosition = new Vector3(i * this.PageUnitWidth, 0f, 0f);
            page.OnCardClick += this.OnCardClick;
            this.AllPages[i] = page;
        }

        // Content length spans all pages, and ScrollButtonInterval is one page's share of the
        // range; with four layouts it is 0.25.
        this.ScrollArea.ContentLength = this.Layouts.Count * this.PageUnitWidth;
		this.ScrollButtonInterval = 1f / Layouts.Count;

        // Init daily bonus wheel machine.
        this.WheelMachine = new LobbyDailyBonusWheelMachine(
            GameConfig.Instance.WheelRewards,
            GameConfig.Instance.WheelRewardPayouts,
            null,
            UserManager.Instance.User);

        // The countdown is started here and restarted after each coin collection or wheel spin.
        StartCoroutine(UpdateDailyBonusTimer());
        
        if(this.Music != null)
        {
            // The looping source is kept so the mute toggle can change its volume later; it starts
            // silent if music is muted.
            BackgroundMusic = SlotsAudioManager.Instance.Loop(Music, 1f, 0f, 5f);
            if(UserManager.Instance.User.MuteMusic && BackgroundMusic)
            {
                BackgroundMusic.volume = 0;
            }
        }

        if (this.CreditView != null)
        {
            this.CreditView.ListenForChanges(UserManager.Instance.User);
        }
        if (this.LevelView != null)
        {
            this.LevelView.ListenForChanges(UserManager.Instance.User);
        }
        if (this.DailyBonusButton != null)
        {
            this.DailyBonusButton.OnClick += DailyBonusButton_OnClick;
        }
        if (this.NextPageButton != null)
        {
            this.NextPageButton.OnClick += this.NextPageButton_OnClick;
        }
        if (this.PrevPageButton != null)
        {
            this.PrevPageButton.OnClick += this.PrevPageButton_OnClick;
        }
        if (this.Carousel != null)
        {
            this.Carousel.Populate(UserManager.Instance.User.LastBundleConfig.LobbyCarouselItems);
        }
        if (this.MenuButton != null)
        {
            this.MenuButton.OnClick += OnMenuButtonClick;
        }
        if (this.WatchToEarnButton != null)
        {
            this.WatchToEarnButton.OnClick += OnWatchToEarnClick;
        }

        // Init vfx
        if(this.BackgroundShimmerVFX != null)
        {
            // Six shimmer instances are pre-created inactive, so the per-second tick never
            // instantiates.
            this.VFXShimmerPool = new GameObject[6];
            for(int i = 0; i < this.VFXShimmerPool.Length; i++)
            {
                var shimmer = Instantiate(this.BackgroundShimmerVFX);
                shimmer.SetActive(false);
                this.VFXShimmerPool[i] = shimmer;
            }
            // Invoked by method name, so renaming UpdateLobbyVFX would stop the tick without a
            // compile error.
            this.InvokeRepeating("UpdateLobbyVFX", 1f, 1f); // delay start, then tick once per second
        }

        this.PostStart();
    }


    private void OnMusicToggled()
    {
        if(BackgroundMusic == null)
        {
            return;
        }

        // Volume is either 0 or full, following the user's mute setting.
        BackgroundMusic.volume = UserManager.Instance.User.MuteMusic ? 0f : 1f;
    }

    private void OnWatchToEarnClick()
    {
        var dialog = this.UI.DialogManager.CreateDialog<WatchToEarnDialog>("WatchToEarnDialog");
        dialog.Init("lobby");
        this.UI.DialogManager.Queue(dialog);
    }

    private void OnMenuButtonClick()
    {
        StatsManager.Instance.QuickEvent("optionsClick");
        var menu = this.UI.OpenMenu("lobby");
        // Lets music changes made in the options menu reach the lobby's music source.
        menu.OnSoundSettingsChanged += OnMusicToggled;
    }

    private void InitProgressives()
    {
        // The machine filter is always cleared. Only users in "Progressive" variant 1 start
        // jackpot reset logic, and only when jackpot configs exist; otherwise it is suspended for
        // them. Other variants leave it untouched.
        PersistedLogicManager.Instance.SetMachineFilter (string.Empty);
        if (UserManager.Instance.GetExperiment ("Progressive") == 1) {
			if (Engine.GameConfig.Instance.ProgressiveJackpotConfigs.Count > 0) {
                PersistedLogicManager.Instance.StartJackpotResetLogic ();

            } else {
                PersistedLogicManager.Instance.SuspendJackpotResetLogic ();
			}
        }

    }

    // WTE
    private bool CanShowWatchToEarn()
    {
        // All three conditions are required: a button, eligibility and a loaded full-screen ad.
        return this.WatchToEarnButton != null && 
            AdManager.Instance.EligableForWatchToEarn() &&
            AdManager.Instance.HasFullScreenAdReady;
    }

    // UI Updating and Daily Bonus Stuffs

    IEnumerator UpdateDailyBonusTimer()
    {
        var user = UserManager.Instance.User;
        // The ready time is computed once per run of the coroutine. With a last collection at
        // 10:00 and 240 minutes, it is 14:00, so at 12:30:15 the label reads "1:29:45"; days are
        // not shown.
        var readyTime = user.LastCollection +
            TimeSpan.FromMinutes(UserManager.Instance.User.DailyBonusMinuteDuration);
        
        // Kill the bounce tween.
        if (this.DailyBonusBounce != null)
        {
            this.DailyBonusBounce.Kill();
            this.DailyBonusBounce = null;
        }

        if (this.DailyBonusVFX != null)
        {
            this.DailyBonusVFX.SetActive(false);
        }

        // Runs once per second until a spin is allowed, swapping between the bonus and
        // watch-to-earn buttons as ad readiness changes.
        while (!WheelMachine.CanSpin())
        {            
            var remaining = readyTime - DateTime.Now;
            var timeString =  String.Format("{0}:{1:00}:{2:00}", remaining.Hours, remaining.Minutes, remaining.Seconds);

            // Update the timer.
            var timerText = this.DailyBonusText;
            var canShowWTE = this.CanShowWatchToEarn();
            
            if (this.WatchToEarnButton != null)
            {
                this.WatchToEarnButton.gameObject.SetActive(canShowWTE);
            }
            this.DailyBonusButton.gameObject.SetActive(!canShowWTE);

            if (canShowWTE && this.WatchToEarnButton != null && this.WatchToEarnTimerText != null)
            {
                // The countdown goes to the watch-to-earn label when that button is shown,
                // otherwise to the bonus text.
                timerText = this.WatchToEarnTimerText;
            }

            timerText.text = timeString;
            yield return new WaitForSeconds(1f);
        }

        // Loops forever: 1 unit up over 0.3 s, 1 unit down with a bounce over 0.5 s, then a 1 s
        // pause. The moves are relative, so each loop nets zero.
        this.DailyBonusBounce = new Sequence(new SequenceParms().Loops(-1));
        this.DailyBonusBounce.Append(HOTween.To(this.DailyBonusImage.transform, .3F,
            new TweenParms()
               .Prop("localPosition", new Vector3(0f, 1f, 0f), true)
               .Ease(EaseType.EaseOutQuad)
        ));
        this.DailyBonusBounce.Append(HOTween.To(this.DailyBonusImage.transform, .5F,
            new TweenParms()
                .Prop("localPosition", new Vector3(0f, -1f, 0f), true)
            .Ease(EaseType.EaseOutBounce)
        ));
        this.DailyBonusBounce.AppendInterval(1.0f);
        this.DailyBonusBounce.Play();

        if (this.DailyBonusVFX != null)
        {
            this.DailyBonusVFX.SetActive(true);
        }

        // Ready state: the bonus button is visible, watch-to-earn is hidden and the label reads
        // "Ready".
        this.DailyBonusButton.gameObject.SetActive(true);
        if (this.WatchToEarnButton != null)
        {
            this.WatchToEarnButton.gameObject.SetActive(false);
        }

        this.DailyBonusText.text = "Ready";
    }

    private void DailyBonusButton_OnClick()
    {
        // The managed config's bonus type chooses between direct coin collection and the wheel.
        if (GameConfig.Instance.ManagedGameConfig.DailyBonusType == "CollectCoin")
        {
            var user = UserManager.Instance.User;
            // Requires strictly more than the cooldown to have passed since the last collection.
            if (DateTime.Now - user.LastCollection > TimeSpan.FromMinutes(user.DailyBonusMinuteDuration))
            {
                var credit = user.CollectBonus();
                UserManager.Instance.Save();

                if (credit != null)
                {
                    StatsManager.Instance.AppendHeartbeatStatsData("Inflow", "dailyBonus", credit.Count);

                    StatsManager.Instance.LogEvent(
                        "collectDailyBonus",
                        new Dictionary<string, object>()
                        {
                            { "playerLevel", user.Level.LevelNum.ToString() },
                            // number of credits received (including Daily Bonus buff)
                            { "credits", credit.Count.ToString() }
                        },
                        false,
                        0L,
                        true);

                    if (this.DailyBonusAnimationPrefab)
                    {
                        Instantiate(this.DailyBonusAnimationPrefab, this.DailyBonusCoinEmitter.transform.position, Quaternion.identity);
                        SlotsAudioManager.Instance.Play(Resources.Load("Audio/CreditsRollUp") as AudioClip);
                    }

                    var buffAmount = user.DailyBonusCreditBuff;
                    // credit.Count includes the daily-bonus buff, which is removed to get the
                    // base; a Count of 1200 with a 200 buff leaves 1000.
                    var creditAmount = credit.Count - buffAmount;
                    var flyupText = Instantiate(FlyupTextPrefab, Vector3.zero, Quaternion.identity) as FlyupText;
                    if (flyupText != null)
                    {
                        flyupText.Fire("+" + creditAmount + " Credits", new Vector3(240.0954f, -164.8704f, 412f));
                    }

                    var vipConfig = PlatformConstants.GetConfig<VIPConfig>();
                    var tier = vipConfig.Tiers[VIPUserEx.CalculateVIPTier(user, vipConfig.Tiers)];

                    // The VIP bonus is computed on the base only: 1000 at a DailyBonusPercent of
                    // 0.1 adds 100 credits. The second flyup then shows buff plus VIP, 300.
                    var bonus = System.Math.Round(creditAmount * tier.DailyBonusPercent);
                    user.Credits += bonus;
                    UserManager.Instance.Save();

                    buffAmount += bonus;

                    if (buffAmount > 0)
                    {
                        var buffFlyup = Instantiate(FlyupTextPrefab, Vector3.zero, Quaternion.identity) as FlyupText;
                        buffFlyup.Fire("+" + buffAmount + " Bonus", new Vector3(240.0954f, -140f, 412f));
                    }

                    // Add win points if needed.
                    if (user.Credits - credit.Count - bonus < user.Level.LowBalanceThreshold0)
                    {
                        user.GrantWinPoints(user.Level.WinPointsOnCollect);
                    }

                    IncentiveManager.Instance.FlushAndCreateDailyBonusIncentive();

                    UserManager.Instance.SetQuestResource("Daily_Bonus_Collected", 1, autofire: true);

                    // Wait a few seconds, then try posting the access token and do the first
                    // video upload. It will happen softly if possible.
                    this.Invoke("PostCollectionVideo", 3);
                    // Restarts the countdown, which now reads the new LastCollection.
                    StartCoroutine(this.UpdateDailyBonusTimer());
                }
            }
        }
        else // always use the wheel if not coin collect...
        {
            if (!this.WheelMachine.CanSpin())
            {
                return;
            }

            // Instantiate the wheel if it doesn't exist.
            if (this.WheelInstance == null)
            {
                // The wheel is created once and reused; its handlers are attached only at
                // creation.
                this.WheelInstance = Instantiate(this.LobbyWheelPrefab);
                this.WheelInstance.transform.SetParent(WheelContainer.transform, false);
                this.WheelInstance.UpdatePayouts(this.WheelMachine.GetPayoutMap());
                if (this.WheelInstance.CreditView != null)
                {
                    this.WheelInstance.CreditView.ListenForChanges(UserManager.Instance.User);
                }
                this.WheelInstance.OnSpinClick += this.OnWheelSpinClick;
                this.WheelInstance.BackToLobbyButton.OnClick += this.OnBackToLobbyClick;
            }

            // Turn off the lobby UI.
            if (this.UIContainer != null)
            {
                this.UIContainer.SetActive(false);
            }

            // Enable the wheel.
            this.WheelInstance.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the lobby UI and hides the wheel. Called by the wheel's back button and at the end of
    /// SpinWheel.
    /// </summary>
    private void OnBackToLobbyClick()
    {
        // Turn on the lobby UI.
        if (this.UIContainer != null)
        {
            this.UIContainer.SetActive(true);
        }

        // Disable the wheel.
        this.WheelInstance.gameObject.SetActive(false);
    }

    private void OnWheelSpinClick(LobbyWheel wheel)
    {
        // Clicks are ignored while the wheel is moving.
        if (!wheel.IsIdle)
        {
            return;
        }

        if(this.WheelInstance.CreditView != null && this.WheelMachine.CanSpin())
        {
            // Pausing keeps the wheel's credit view from showing the new balance until SpinWheel
            // resumes it after the wheel has stopped.
            this.WheelInstance.CreditView.PauseUpdates();
        }

        // Get the reward details.
        var result = this.WheelMachine.Spin();
        if (result == null)
        {
            return;
        }

        StatsManager.Instance.QuickEvent("collectDailyBonus");
        IncentiveManager.Instance.FlushAndCreateDailyBonusIncentive();
        UserManager.Instance.User.Stats.TrackInflow("wheel", result.CreditGain);

        // The wheel animation and the restarted countdown run side by side.
        this.StartCoroutine(this.SpinWheel(this.WheelInstance, result));

        this.StartCoroutine(this.UpdateDailyBonusTimer());
    }

    private IEnumerator SpinWheel(LobbyWheel wheel, LobbyWheelResult result)
    {
        // Start the wheel.
        wheel.StartSpin();
        // Sequence: wait for the start phase, stop on the reward type, wait until idle, then 2 s,
        // resume credits, 4 s, and return to the lobby.
        while (wheel.IsStarting)
        {
            yield return null;
        }

        // Stop the wheel at the appropriate reward.
        wheel.StopAtReward(result.WheelReward.RewardType);

        while (!wheel.IsIdle)
        {
            yield return null;
        }

        // Wait a few seconds.
        yield return new WaitForSeconds(2f);

        // Resume credit updates.
        if (this.WheelInstance.CreditView != null)
        {
            this.WheelInstance.CreditView.ResumeUpdates();
        }

        yield return new WaitForSeconds(4f);

        OnBackToLobbyClick();
    }

    private void OnCardClick(LobbyCard card)
    {
        if (card.Bundle != null)
        {
            // Cards with a bundle are passed on as DownloadableLobbyCard for the slot transition.
            this.TransitionToSlot(card.Bundle, (DownloadableLobbyCard)card);
        }
    }

    protected override string GetPromoImageURL(CrossPromotion promo)
    {
        // Cross-promo images downloaded for this lobby are the carousel versions.
        return promo.CarouselImageURL;
    }

    // Called when a cross-promo image has been downloaded.
    public override void ShowPromoImage(CrossPromotion promo, Texture2D texture)
    {
        if (this.Carousel != null)
        {
            // Populate the carousel data to ensure the cross-promo carousel is shown.
            this.Carousel.Populate(UserManager.Instance.User.LastBundleConfig.LobbyCarouselItems);
            this.Carousel.SetCrossPromoImage(promo, texture);
            // Plain assignment replaces any earlier handler rather than adding one.
            this.Carousel.OnCrossPromoClick = p => this.TriggerCrossPromo(p);
        }
    }
    
    private void PrevPageButton_OnClick()
    {
        // Allowed only when the container's world x is at least one page left of the origin. With
        // a width of 512, x = -512 tweens to 0, and at 0 the click does nothing.
        if (this.PageContainer.position.x <= -this.PageUnitWidth && !this.AnimatingPage)
        {
            AnimatingPage = true;
            HOTween.To(this.PageContainer, 0.2F,
                new TweenParms().Ease(EaseType.EaseOutQuad)
                .Prop("position", new Vector3(this.PageUnitWidth, 0f), true)
                .OnComplete(t => 
                {
                    AnimatingPage = false;
                })
            );
        }
    }

    private void NextPageButton_OnClick()
    {
        // Allowed while x is right of the last page's position; with three layouts and a width of
        // 512, moves stop at -1024.
        if (this.PageContainer.position.x > -(this.PageUnitWidth * (this.Layouts.Count - 1))  && !this.AnimatingPage)
        {
            this.AnimatingPage = true;
            HOTween.To(this.PageContainer, 0.2F,
                new TweenParms().Ease(EaseType.EaseOutQuad)
                .Prop("position", new Vector3(-this.PageUnitWidth, 0f), true)
                .OnComplete(t => 
                {
                    this.AnimatingPage = false;
                })
            );
        } 
    }

    // VFX and Doobers    
    private void UpdateLobbyVFX()
    {
        // Get current pool slot
        int idx1 = VFXTick % VFXShimmerPool.Length;
        // Each tick turns on slot tick % 6 and turns off the next slot, which was lit five ticks
        // earlier, so each shimmer stays on for five ticks.
        int idx2 = (idx1 + 1) % VFXShimmerPool.Length;

        // estimate page width
        int pageOffset = (int)PageUnitWidth / 5; // 5 jumps
        int shimmerX = VFXTick % 5;

        // start the horizontal shimmer
        GameObject vfxObject = VFXShimmerPool[idx1];
        Vector3 shimmerPos = vfxObject.transform.position;
        shimmerPos.x = shimmerX * pageOffset;
        vfxObject.transform.position = shimmerPos;
        vfxObject.SetActive(true);

        // always stop the last shimmer FX
        vfxObject = VFXShimmerPool[idx2];
        vfxObject.SetActive(false);        

        // trigger slot shines
        int pageIdx = VFXTick % AllPages.Length;
        // Pages shine in turn, one per tick.
        if(AllPages[pageIdx] != null) AllPages[pageIdx].ShineRandom();

        // trigger gifting booster if available
        if(GiftingVFX != null) GiftingVFX.SetActive(VFXTick % 9 < 2);
        if(VIPVFX != null) VIPVFX.SetActive((VFXTick + 3) % 9 < 2);

        // increment job VFX tick
        VFXTick++;
    }
    
    public override void EmitCoinDoobers()
    {
        // Spawns the credit-win prefab at the credit emitter and plays the roll-up sound.
        UnityEngine.Object.Instantiate(CreditWinPrefab, CreditEmitter.transform.position, Quaternion.identity);
        SlotsAudioManager.Instance.Play(Resources.Load("Audio/CreditsRollUp") as AudioClip);
    }
}
