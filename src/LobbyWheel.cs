/*
 * Drives the daily bonus wheel's visuals. UpdatePayouts sets the slice order and labels, and
 * StartSpin makes one timed full turn. StopAtReward then eases to the chosen slice, and IsIdle
 * stays false until that final tween ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// The daily bonus wheel: one slice per reward type, clockwise from the top. A spin turns once,
/// then slows onto the slice it is told.
/// </summary>
public class LobbyWheel : MonoBehaviour
{
    public Transform Wheel;
    public tk2dTextMesh[] PayoutLabels;
    public tk2dUIItem SpinButton;
    public tk2dUIItem BackToLobbyButton;
    public CreditView CreditView;

    private List<string> RewardTypes = new List<string>();
    private bool spinning;

    public event Action<LobbyWheel> OnSpinClick;

    public bool IsStarting { get; private set; }

    public bool IsIdle
    {
        get { return !spinning; }
    }

    private void Start()
    {
        SpinButton.OnClick += () => OnSpinClick(this);
    }

    public void UpdatePayouts(Dictionary<string, double> payouts)
    {
        // Slice order follows the dictionary's key order. Labels beyond the shorter of the two
        // lists are left unchanged.
        RewardTypes = payouts.Keys.ToList();
        for (int i = 0; i < PayoutLabels.Length && i < RewardTypes.Count; i++)
        {
            PayoutLabels[i].text = payouts[RewardTypes[i]].ToString("#,0");
        }
    }

    public void StartSpin()
    {
        spinning = true;
        IsStarting = true;
        Wheel.localRotation = Quaternion.identity;
        // A relative tween of one clockwise turn over one second; IsStarting clears when it ends.
        HOTween.To(Wheel, 1f, new TweenParms().Prop("localRotation", new Vector3(0f, 0f, -360f), true).Ease(EaseType.Linear).OnComplete(() => IsStarting = false));
    }

    public void StopAtReward(string rewardType)
    {
        // With 8 types and the reward at index 2, slice = 45 * 2 = 90, so the target is -1080 - 90
        // = -1170 degrees about z.
        var slice = 360f / RewardTypes.Count * RewardTypes.IndexOf(rewardType);
        // An absolute tween, so the target is measured from zero; spinning clears only when it
        // finishes.
        HOTween.To(Wheel, 2f, new TweenParms().Prop("localRotation", new Vector3(0f, 0f, -1080f - slice)).OnComplete(() => spinning = false));
    }
}
