namespace Engine
{
    /// <summary>
    /// The VIP tiers, by ascending requirement, and the rates of the one-time grandfather grant.
    /// </summary>
    public class VIPConfig
    {
        public VIPTier[] Tiers;
        public double GrandFatherCreditsPerDollar;
        public double PointsEarnedPerDollar;
    }
}
