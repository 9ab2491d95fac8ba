/*
 * Drives a higher-or-lower card bonus: the view shows cards, a paytable ladder and two choice
 * buttons, and reports the player's choice through OnHiLoChoice. It holds no game rules. Something
 * subscribed to its events calls Init, DisplayValue, UpdateRewards, SetButtonState and GameOver to
 * show the outcome. DisplayValue raises OnDisplayCompleted once each card animation has settled,
 * which lets the caller move to the next step. Start loads the config with the same bucket-based
 * asset choice used by the other bonus views and builds the state machine.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Engine;
using Holoville.HOTween;

using UnityEngine;

public class HiLoBonusView : BonusView, IBonusView , IHiLoBonusView
{
    #region Vars

    /// <summary>
    /// Paytable rows in ladder order; each holds a text mesh for the amount and a sprite for its
    /// highlight.
    /// </summary>
    public GameObject[] RewardAmounts;
    public tk2dUIItem HiButton;
    public tk2dUIItem LoButton;
    public tk2dSprite HiSprite;
    public tk2dSprite LoSprite;

    public tk2dSprite RewardSprite;
    public GameObject RewardFrame;
    public PlayingCard CardPrefab;
    public Color PaytableCurrentColor;
    public Color PaytableUnreachedColor;
    public Color PaytableReachedColor;

    private HiLoConfig Config;
    private HiLoBonusMachine Machine;
    private bool ButtonsPressable = false;
    private PlayingCard CurrentPlayingCard;
    /// <summary>
    /// Index of the paytable row the frame is on; GameOver pulses this row.
    /// </summary>
    public int CurrentReward = 0;
    private Tweener highButtonPulse;
    private Tweener lowButtonPulse;

    public event Action OnComplete;
    public event Action OnDisplayCompleted;
    public event Action<HiLoChoice> OnHiLoChoice;
    #endregion
    // Use this for initialization

    private void Start()
    {
        var configAsset = default(TextAsset);
        int experimentBucket = UserManager.Instance.GetExperiment("E3");
        // Buckets 1 and 3 load the "_b" config variant; any other bucket loads ConfigName as is.
        if (experimentBucket == 1 || experimentBucket == 3)
        {
            if (SlotLoader.LatestLoader != null)
            {
                configAsset = SlotLoader.LatestLoader.Bundle.LoadAsset(ConfigName + "_b") as TextAsset;
            }
            else
            {
                configAsset = Resources.Load(ConfigName + "_b") as TextAsset;
            }
        }
        else
        {
            if (SlotLoader.LatestLoader != null)
            {
                configAsset = SlotLoader.LatestLoader.Bundle.LoadAsset(ConfigName) as TextAsset;
            }
            else
            {
                configAsset = Resources.Load(ConfigName) as TextAsset;
            }
        }
        Stream configStream = new MemoryStream(configAsset.bytes);

        Config = new HiLoConfig(configStream);
        Machine = new HiLoBonusMachine(Config);
        StateMachine = new BonusStateMachine(Machine, UserManager.Instance.User, this, GameLogic);
        HiButton.OnClick += HiButton_OnClick;
        LoButton.OnClick += LoButton_OnClick;
    }

    /// <summary>
    /// The buttons only raise the event; whether the choice wins is decided by the subscriber.
    /// </summary>
    private void LoButton_OnClick()
    {
        if (OnHiLoChoice != null)
            OnHiLoChoice(HiLoChoice.Low);
    }

    private void HiButton_OnClick()
    {
        if (OnHiLoChoice != null)
            OnHiLoChoice(HiLoChoice.High);
    }

    public void Init(List<double> winTable)
    {
        // One row is filled per table entry, so RewardAmounts needs at least winTable.Count
        // elements.
        for (int i = 0; i < winTable.Count; i++)
        {
            RewardAmounts[i].GetComponentInChildren<tk2dTextMesh>().text = Util.CreditFormat(winTable[i], false, false, Util.DecimalFormat.NoDecimals);
            RewardAmounts[i].GetComponentInChildren<tk2dTextMesh>().Commit();
        }
        RewardSprite.gameObject.SetActive(false);
        // Moves the frame to the first row and recolours the ladder.
        UpdateRewards(0);
    }

    public void Reset()
    {
        if (CurrentPlayingCard != null)
        {
            UnityEngine.Object.Destroy(CurrentPlayingCard.gameObject);
            CurrentPlayingCard = null;
        }
        RewardSprite.gameObject.SetActive(false);
        // Both buttons are disabled and, being unselected, dimmed.
        SetButtonState(false, false, false, false);
    }

    /// <summary>
    /// value is a 1-based index into valueList: 1 shows "?", 2 shows "2", and so on up to 14, which
    /// shows "A". initial marks the first card of a round, which skips the result blink. success
    /// picks between sliding into place and dropping off screen.
    /// </summary>
    public void DisplayValue(int value, bool initial, bool success)
    {
        PlayingCard newCard = GameObject.Instantiate<PlayingCard>(CardPrefab);
        var valueList = new List<string>() { "?", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };
        CardSuit suit = CardSuit.Club;
        // Random.Range with int bounds excludes the upper bound, so each of the four suits is
        // equally likely and the suit is only cosmetic.
        int rand = UnityEngine.Random.Range(0, 4);
        switch (rand)
        {
            case 0:
                suit = CardSuit.Club;
                break;
            case 1:
                suit = CardSuit.Diamond;
                break;
            case 2:
                suit = CardSuit.Heart;
                break;
            case 3:
                suit = CardSuit.Spade;
                break;
        }
        newCard.SetCard(valueList[value - 1], suit);
        newCard.transform.localPosition = new Vector3(0.4401665f, 69.11105f, 1303.539f);
        // The first flip snaps the card face down immediately; the second flips it up, and the
        // chosen animation starts in its callback.
        newCard.FlipTo(false, () => { }, true);
        newCard.FlipTo(true, () =>
        {
            Vector3 newCardPos = new Vector3(-541.6227f, 69.11105f, 1300f);
            if (initial)
            {
                // The new card slides to the left slot, replaces and destroys the previous card,
                // and is pushed back to the starting depth.
                HOTween.To(newCard.transform, 0.5f, new TweenParms().Prop("localPosition", newCardPos).OnComplete(
                    () =>
                    {
                        if (CurrentPlayingCard != null)
                        {
                            UnityEngine.Object.Destroy(CurrentPlayingCard.gameObject);
                        }
                        CurrentPlayingCard = newCard;
                        newCard.transform.localPosition = new Vector3(-541.6227f, 69.11105f, 1303.539f);
                        if (OnDisplayCompleted != null)
                        {
                            OnDisplayCompleted();
                        }
                    }));
            }
            else if (success)
            {
                // A correct guess blinks the tick twice, at 0.5 s per step, and then slides the
                // card in the same way as an initial card.
                Sequence showSequence = new Sequence();
                showSequence.AppendCallback(() => ShowResult(success));
                showSequence.AppendInterval(0.5f);
                showSequence.AppendCallback(() => HideResult());
                showSequence.AppendInterval(0.5f);
                showSequence.AppendCallback(() => ShowResult(success));
                showSequence.AppendInterval(0.5f);
                showSequence.AppendCallback(() => HideResult());
                showSequence.Append(HOTween.To(newCard.transform, 0.5f, new TweenParms().Prop("localPosition", newCardPos).OnComplete(
                    () =>
                    {
                        if (CurrentPlayingCard != null)
                        {
                            UnityEngine.Object.Destroy(CurrentPlayingCard.gameObject);
                        }
                        CurrentPlayingCard = newCard;
                        newCard.transform.localPosition = new Vector3(-541.6227f, 69.11105f, 1303.539f);
                        if (OnDisplayCompleted != null)
                        {
                            OnDisplayCompleted();
                        }
                    })));
                showSequence.Play();
                // The sound plays when the sequence starts, not when it ends.
                SlotsAudioManager.Instance.PlaySound("CardSuccess", MachineName);
            }
            else
            {
                // A wrong guess blinks the cross twice, then spins the card 50 degrees and drops
                // it off screen over 1.5 s. Afterwards it is destroyed, and the previous card
                // stays as current.
                Sequence showSequence = new Sequence();
                showSequence.AppendCallback(() => ShowResult(success));
                showSequence.AppendInterval(0.5f);
                showSequence.AppendCallback(() => HideResult());
                showSequence.AppendInterval(0.5f);
                showSequence.AppendCallback(() => ShowResult(success));
                showSequence.AppendInterval(0.5f);
                showSequence.AppendCallback(() => HideResult());
                showSequence.Append(HOTween.To(newCard.transform, 1.5f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 50), true).Prop("localPosition", new Vector3(0.4401665f, -1500.1111f, 1303.539f))));
                showSequence.AppendCallback(() =>
                {
                    UnityEngine.Object.Destroy(newCard.gameObject);
                    if (OnDisplayCompleted != null)
                    {
                        OnDisplayCompleted();
                    }
                });
                showSequence.Play();
                SlotsAudioManager.Instance.PlaySound("GetFail", MachineName);
            }
        }, false);
    }

    public void ShowResult(bool success)
    {
        if (success)
        {
            RewardSprite.SetSprite("choice_correct");
        }
        else
        {
            RewardSprite.SetSprite("choice_wrong");
        }
        RewardSprite.gameObject.SetActive(true);
    }

    public void HideResult()
    {
        RewardSprite.gameObject.SetActive(false);
    }


    public void GameOver(double amount)
    {
        // Four 0.5 s yoyo loops pulse the current row's text to scale 20, which takes 2 s. The
        // dialog follows 1.5 s later and OnComplete 2 s after that.
        Tweener rewardPulse = HOTween.To(RewardAmounts[CurrentReward].GetComponentInChildren<tk2dTextMesh>(), 0.5f, new TweenParms().Prop("scale", new Vector3(20, 20, 20), false).Loops(4, LoopType.Yoyo));
        Sequence endSequence = new Sequence();
        endSequence.Append(rewardPulse);
        endSequence.AppendInterval(1.5f);
        endSequence.AppendCallback(() =>
        {
            GameLogic.DisplayFreeSpinDialog(amount);
        });
        endSequence.AppendInterval(2);
        endSequence.AppendCallback(() =>
        {
            if (OnComplete != null)
            {
                OnComplete();
            }
        });
        endSequence.Play();
    }

    public void UpdateRewards(int pos)
    {
        // CurrentReward changes at once, while the colours only change when the frame finishes its
        // 1 s move.
        CurrentReward = pos;
        // The z offset of -1 keeps the frame in front of the row it marks.
        HOTween.To(RewardFrame.transform, 1.0f, new TweenParms().Prop("localPosition", RewardAmounts[pos].transform.localPosition + new Vector3(0, 0, -1)).OnComplete(
            () =>
            {
                // Rows below pos get the reached colour and rows above get the unreached colour.
                // Only the current row gets white text, and every text scale goes back to 15,
                // which undoes a GameOver pulse. For example, with pos 2 of 5, rows 0 and 1 are
                // reached, row 2 is current, and rows 3 and 4 are unreached.
                for (int i = 0; i < RewardAmounts.Length; i++)
                {
                    if (i < pos)
                    {
                        RewardAmounts[i].GetComponentInChildren<tk2dSprite>().color = PaytableReachedColor;
                    }
                    else if (i > pos)
                    {
                        RewardAmounts[i].GetComponentInChildren<tk2dSprite>().color = PaytableUnreachedColor;
                    }
                    if (pos == i)
                    {
                        RewardAmounts[i].GetComponentInChildren<tk2dTextMesh>().color = Color.white;
                        RewardAmounts[i].GetComponentInChildren<tk2dSprite>().color = PaytableCurrentColor;
                    }
                    else
                    {
                        RewardAmounts[i].GetComponentInChildren<tk2dTextMesh>().color = Color.gray;
                    }
                    RewardAmounts[i].GetComponentInChildren<tk2dTextMesh>().scale = new Vector3(15, 15, 15);
                    RewardAmounts[i].GetComponentInChildren<tk2dTextMesh>().Commit();
                }
            }));
    }

    public void SetButtonState(bool higher, bool lower, bool highSelected, bool lowSelected)
    {
        // Both old pulse tweens are killed and the sprites are reset, so each call fully replaces
        // the previous button state.
        if (highButtonPulse != null)
        {
            highButtonPulse.Kill();
            highButtonPulse = null;
        }
        if (lowButtonPulse != null)
        {
            lowButtonPulse.Kill();
            lowButtonPulse = null;
        }
        HiSprite.scale = Vector3.one;
        LoSprite.scale = Vector3.one;
        HiSprite.color = Color.white;
        LoSprite.color = Color.white;
        if (higher)
        {
            highButtonPulse = HOTween.To(HiSprite, 0.5f, new TweenParms().Prop("scale", new Vector3(1.1f, 1.1f, 1.1f), false).Loops(-1, LoopType.Yoyo));
            HiButton.enabled = true;
        }
        else
        {
            HiButton.enabled = false;
            // A disabled button is dimmed to half alpha unless it is the selected one, which stays
            // opaque to show the choice.
            if (!highSelected)
            {
                HiSprite.color = new Color(1, 1, 1, 0.5f);
            }
        }

        if (lower)
        {
            lowButtonPulse = HOTween.To(LoSprite, 0.5f, new TweenParms().Prop("scale", new Vector3(1.1f, 1.1f, 1.1f), false).Loops(-1, LoopType.Yoyo));
            LoButton.enabled = true;
        }
        else
        {
            LoButton.enabled = false;
            if (!lowSelected)
            {
                LoSprite.color = new Color(1, 1, 1, 0.5f);
            }
        }
    }
}
