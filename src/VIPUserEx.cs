/*
 * Extension methods on User that keep VIP state in two resources: the point total and the last
 * tier the user was shown. Tier calculation reads the points and scans the configured tiers, and
 * AddVIPPoints also records the inflow source in stats.
 */
using Engine.Config;
using Engine;

public static class VIPUserEx
{
    private const string VIPPointKey = "VIPPoints";
    private const string VIPLastSeenKey = "VIPLastSeenTier";

    public static double GetVIPPoints(this User user)
    {
        if(user == null || user.Resources == null)
        {
            return 0;
        }
        if (!user.Resources.ContainsKey(VIPPointKey))
        {
            return 0;
        }
        return user.GetResource(VIPPointKey).Count;
    }

    public static void AddVIPPoints(this User user, double amount, string source)
    {
        user.UpdateResource(new Resource { Name = VIPPointKey, Count = amount });
        user.Stats.TrackVIPPointInflow(source, amount);
    }

    /// <summary>
    /// Returns the highest index whose requirement is met, assuming ascending requirements; index 0
    /// is the floor, even below its own requirement.
    /// </summary>
    public static int CalculateVIPTier(this User user, VIPTier[] tiers)
    {
        double vip_points = user.GetVIPPoints();

        for (int i = 1; i < tiers.Length; ++i)
        {
            if (vip_points < tiers[i].PointRequirement)
            {
                return i - 1;
            }
        }
        return tiers.Length - 1;
    }

    public static int CalculateVIPTier(this User user)
    {
        VIPConfig config = PlatformConstants.GetConfig<VIPConfig>();
        if(config == null)
        {
            // With no config, every user counts as tier 0.
            return 0;
        }
        return user.CalculateVIPTier(config.Tiers);
    }

    public static int LastSeenVIPTier(this User user)
    {
        if (!user.Resources.ContainsKey(VIPLastSeenKey))
        {
            // -1 means no tier has been recorded yet, which keeps it distinct from tier 0.
            return -1;
        }
        return (int)user.GetResource(VIPLastSeenKey).Count;
    }

    public static void SetLastSeenVIPTier(this User user, int tier)
    {
        var resource = user.GetResource(VIPLastSeenKey);
        resource.Count = tier;
    }
}
