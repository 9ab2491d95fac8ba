/*
 * Fills the main VIP panel for a point total. It shows the current tier's name and icon, the next
 * tier's icon, and a progress bar clipped to the fraction between the two requirements. It then
 * fills one VIPInfoLine per tier, highlights the current tier, hides surplus lines, and shows the
 * exclusive column only for VIP experiment value 2.
 */
using UnityEngine;
using Engine;
using Engine.Config;
using System;

[Serializable]
public class VIPMainView
{
    public GameObject View;
    public tk2dTextMesh LevelName;
    public tk2dTextMesh PointsText;
    public tk2dSprite CurrentLevelIcon;
    public tk2dSprite NextLevelIcon;
    public tk2dClippedSprite ProgressBarSprite;

    public VIPInfoLine[] Lines;

    public GameObject ExclusiveContentColumn;

    public void Show(bool visible)
    {
        if (View != null)
        {
            View.SetActive(visible);
        }
    }

    public void Populate(VIPTier[] tiers, double vipPoints)
    {
        // The scan matches CalculateVIPTier, with ascending requirements assumed: requirements 0,
        // 1000 and 5000 with 2500 points give tier 1. An empty array makes this -1, and the
        // indexing below then throws.
        int currentTier = tiers.Length - 1;
        for (int i = 1; i < tiers.Length; ++i)
        {
            if (vipPoints < tiers[i].PointRequirement)
            {
                currentTier = i - 1;
                break;
            }
        }

        int nextTier = currentTier + 1;
        if (nextTier >= tiers.Length)
        {
            nextTier = tiers.Length - 1;
        }

        VIPTier currentTierInfo = tiers[currentTier];
        VIPTier nextTierInfo = tiers[nextTier];

        if (LevelName != null)
        {
            LevelName.text = string.Format("{0} Member", currentTierInfo.Name);
        }
        if (PointsText != null)
        {
            PointsText.text = string.Format("{0:n0} VIP Points", vipPoints);
        }

        if (CurrentLevelIcon != null)
        {
            CurrentLevelIcon.SetSprite(currentTierInfo.Name);
        }
        if (NextLevelIcon != null)
        {
            NextLevelIcon.SetSprite(nextTierInfo.Name);
        }

        if (ProgressBarSprite != null)
        {
            // At the top tier the range is 0, so the bar is full. Otherwise, 2500 points between
            // 1000 and 5000 gives 1500/4000 = 0.375 of the width.
            int tierRange = nextTierInfo.PointRequirement - currentTierInfo.PointRequirement;
            float percent = 1f;
            if(tierRange != 0)
            {
                percent = ((int)vipPoints - currentTierInfo.PointRequirement) / (float)tierRange;
            }

            Rect rect = ProgressBarSprite.ClipRect;
            rect.width = percent;
            ProgressBarSprite.ClipRect = rect;
        }

        for (int i = 0; i < Lines.Length; ++i)
        {
            if (i < tiers.Length)
            {
                var line = Lines[i];
                line.Populate(tiers[i]);

                if (line.BackingHighlight != null)
                {
                    line.BackingHighlight.SetActive(i == currentTier);
                }
            }
            else
            {
                Lines[i].gameObject.SetActive(false);
            }
        }

        if (ExclusiveContentColumn != null)
        {
            ExclusiveContentColumn.SetActive(UserManager.Instance.GetExperiment("VIP") == 2);
        }
    }
}
