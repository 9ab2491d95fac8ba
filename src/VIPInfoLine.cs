/*
 * Fills one row of the VIP tier table from a VIPTier, skipping any sprite or text field left
 * unassigned. The tier name is used as both the icon sprite name and the label, the point
 * requirement gets thousands separators, and both bonuses show as whole percentages with a plus
 * sign.
 */
using UnityEngine;

public class VIPInfoLine : MonoBehaviour 
{
    public tk2dSprite Icon;
    public tk2dTextMesh LevelName;
    public tk2dTextMesh PointsRequiredText;
    public tk2dTextMesh CreditBonusText;
    public tk2dTextMesh DailyBonusText;

    public GameObject BackingHighlight;

    public void Populate(VIPTier tier)
    {
        if (Icon != null)
        {
            Icon.SetSprite(tier.Name);
        }

        if (LevelName != null)
        {
            LevelName.text = string.Format("{0}", tier.Name);
        }

        if (PointsRequiredText != null)
        {
            PointsRequiredText.text = string.Format("{0:n0}", tier.PointRequirement);
        }

        if (CreditBonusText != null)
        {
            // The p0 format multiplies by 100, so a CreditBonusPercent of 0.25 shows as 25
            // percent, not 0.25.
            CreditBonusText.text = string.Format("+{0:p0}", tier.CreditBonusPercent);
        }

        if (DailyBonusText != null)
        {
            DailyBonusText.text = string.Format("+{0:p0}", tier.DailyBonusPercent);
        }  
    }
}
