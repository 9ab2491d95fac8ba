/*
 * Dialog showing the user's VIP status, optionally opening on a congratulation intro that flips
 * over to the main view. Init records where the dialog animates from and picks which view shows
 * first. It also styles the card and icon from the current tier, fills the main view, and wires
 * the continue and close buttons. Open plays a scale-up spin; closing reverses it and calls Close
 * when the shrink ends. Two static helpers test the VIP experiment and grant one-time
 * grandfathered points.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Engine.Config;
using Engine;
using System.Collections.Generic;
using System.Linq;

public class VIPMemberDialog : DialogView
{
    public tk2dSlicedSprite BackgroundSprite;
    public tk2dSlicedSprite BackOfCardSprite;
    public tk2dSprite Icon;
    public tk2dUIItem CloseButton;

    public VIPIntroView IntroView;
    public VIPMainView MainView;

    /// <summary>
    /// Vector3.zero means no start position, so the dialog then only scales and spins in place.
    /// </summary>
    private Vector3 AnimatedFrom { get; set; }

    public override void Open()
    {
        base.Open();
        AnimateIn();
    }

    public void Init(bool showIntro, Vector3 animateFrom, User user)
    {
        AnimatedFrom = animateFrom;

        MainView.Show(!showIntro);
        IntroView.Show(showIntro);

        VIPConfig vipInfo = PlatformConstants.GetConfig<VIPConfig>();
        if(vipInfo == null)
        {
            throw new InvalidOperationException("VIPConfig not defined to show VIPMemberDialog");
        }

        double vipPoints = user.GetVIPPoints();
        // The tier is computed from the same Tiers array it indexes, so the index stays within
        // range for that array.
        int vipTier = user.CalculateVIPTier(vipInfo.Tiers);
        VIPTier currentTier = vipInfo.Tiers[vipTier];

        // The sprite name is the tier name plus "CardBg", applied to both the front and the back
        // of the card.
        CardBackground = string.Format("{0}CardBg", currentTier.Name);
        if (Icon != null)
        {
            Icon.SetSprite(currentTier.Name);
        }
        IntroView.BannerText = string.Format("Congratulations!\nYou're now a {0} VIP", currentTier.Name);
        
        MainView.Populate(vipInfo.Tiers, vipPoints);

        if (showIntro)
        {
            if (IntroView.ContinueButton != null)
            {
                IntroView.ContinueButton.OnClick += () =>
                {
                    AnimateFlipToMainView();
                };
            }
        }

        if (CloseButton != null)
        {
            CloseButton.OnClick += CloseButton_OnClick;
        }
    }

    private string CardBackground
    {
        set
        {
            if (BackgroundSprite != null)
            {
                BackgroundSprite.SetSprite(value);
            }
            if (BackOfCardSprite != null)
            {
                BackOfCardSprite.SetSprite(value);
            }
        }
    }

    public void AnimateIn()
    {
        // The current scale is the target: the dialog is shrunk to 1% and grows back over 0.6 s,
        // while a relative 360 degree spin runs linearly for 0.55 s.
        Vector3 endScale = gameObject.transform.localScale;

        Vector3 startScale = gameObject.transform.localScale;
        startScale.Scale(new Vector3(.01f, .01f, .01f));
        gameObject.transform.localScale = startScale;

        if (AnimatedFrom != Vector3.zero)
        {
            Vector3 endPos = gameObject.transform.localPosition;

            gameObject.transform.localPosition = AnimatedFrom;

            HOTween.To(gameObject.transform, .6f, new TweenParms().
                Prop("localPosition", endPos));
        }

        HOTween.To(gameObject.transform, .55f, new TweenParms().
            Prop("rotation", new Vector3(0, 360, 0), true).
            Ease(EaseType.Linear));

        HOTween.To(gameObject.transform, .6f, new TweenParms().
            Prop("localScale", endScale)
            );
    }

    public void AnimateOut()
    {
        // Mirrors AnimateIn by shrinking to 1% of the current scale, spinning -360 degrees, and
        // returning to AnimatedFrom when one is set. Close runs only when the scale tween
        // completes.
        Vector3 endScale = gameObject.transform.localScale;
        endScale.Scale(new Vector3(.01f, .01f, .01f));

        if (AnimatedFrom != Vector3.zero)
        {
            HOTween.To(gameObject.transform, .6f, new TweenParms().
                Prop("localPosition", AnimatedFrom));
        }

        HOTween.To(gameObject.transform, .55f, new TweenParms().
            Prop("rotation", new Vector3(0, -360, 0), true).
            Ease(EaseType.Linear));

        HOTween.To(gameObject.transform, .6f, new TweenParms().
            Prop("localScale", endScale).
            OnComplete(() => Close()));
    }

    private void AnimateFlipToMainView()
    {
        // A two-stage flip: turn 90 degrees in 0.3 s, swap views while edge-on, jump to -90
        // degrees, then tween back to zero so the new face turns into view.
        HOTween.To(gameObject.transform, .3f, new TweenParms().
            Prop("rotation", new Vector3(0, 90, 0), true).
            OnComplete((t) =>
            {
                MainView.Show(true);
                IntroView.Show(false);
                gameObject.transform.rotation = Quaternion.AngleAxis(-90, Vector3.up);
                HOTween.To(gameObject.transform, .3f, new TweenParms().Prop("rotation", Vector3.zero));
            }));
    }

    private void CloseButton_OnClick()
    {
        Debug.Log("Closing VIPMemberDialog");
        // Unhooking first means a second click cannot start another exit animation.
        CloseButton.OnClick -= CloseButton_OnClick;
        AnimateOut();
    }

    public static bool CanShowVIPContent()
    {
        // Value 2 of the VIP experiment is the same test VIPMainView uses for the exclusive
        // column.
        return UserManager.Instance.GetExperiment("VIP") == 2;
    }

    /// <summary>
    /// Grants points once per user, marked by the VIPGrandFather resource. The grant is
    /// round(SumPurchases / GrandFatherCreditsPerDollar * PointsEarnedPerDollar) plus the VIPPoints
    /// entry for the user's level. For example, purchases of 50, a divisor of 10 and 100 points per
    /// dollar give 500.
    /// </summary>
    public static void TryGrandFatherReward()
    {
        User user = UserManager.Instance.User;
        if(user.Resources.ContainsKey("VIPGrandFather"))
        {
            // Already done. Exit
            // Currently there is no way of revoking VIP so only grant once
            return;
        }

        // Missing config returns before the marker is set, so a later call can still grant the
        // points.
        VIPConfig info = PlatformConstants.GetConfig<VIPConfig>();
        if(info == null)
        {
            return;
        }

        double creditPointReward = 0;
        // A zero divisor skips the purchase part rather than dividing by zero.
        if(info.GrandFatherCreditsPerDollar != 0)
        {
            creditPointReward = Math.Round((user.Stats.SumPurchases / info.GrandFatherCreditsPerDollar) * info.PointsEarnedPerDollar);
        } 
        
        int userLevelNumber = user.Level.LevelNum;
        var levelConfigs = GameConfig.Instance.VIPPoints;
        if(levelConfigs == null)
        {
            return;
        }
        
        // Only an exact level match counts; with no matching entry, the level part is zero.
        var userLevelConfig = levelConfigs.Where(l => l.Level == userLevelNumber).FirstOrDefault();

        double levelReward = 0f;
        if (userLevelConfig != null)
        {
            DLog.Log(LogGroups.VIP, "VIPLevel Points "+userLevelConfig.Points);
            levelReward =  userLevelConfig.Points;
        }

        StatsManager.Instance.LogEvent("VIPGrandFatherPoints",new Dictionary<string, object>{
            {"purchases",creditPointReward.ToString()},
            {"leveling",levelReward.ToString()}
        });

        // Points are added even when both parts are zero; the marker is then set and the user
        // saved.
        user.AddVIPPoints(creditPointReward + levelReward, "grandfather");

        // Mark as done
        // Not currently used, but if VIP is ever revoked would prevent re-granting points
        user.GetResource("VIPGrandFather").Count = 1;
        UserManager.Instance.Save(true);
    }
}
