/// <summary>
/// One VIP level: the points it takes and the bonuses it gives, as fractions (0.1 is 10%).
/// </summary>
public class VIPTier
{
    public string Name;
    public int PointRequirement;
    public double CreditBonusPercent;
    public double DailyBonusPercent;
}
