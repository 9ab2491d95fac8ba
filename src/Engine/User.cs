using System;
using System.Collections.Generic;

namespace Engine
{
    public class User
    {
        public Dictionary<string, Resource> Resources = new Dictionary<string, Resource>();
        public Dictionary<string, int> Experiments = new Dictionary<string, int>();
        public UserStats Stats = new UserStats();
        public UserLevel Level = new UserLevel();
        public double Credits;
        public BundleConfig LastBundleConfig = new BundleConfig();
        public DateTime LastCollection;
        public double DailyBonusMinuteDuration;
        public double DailyBonusAmount;
        public double DailyBonusCreditBuff;
        public double WinPoints;
        public bool MuteMusic;

        /// <summary>
        /// The resource by name, added with a count of 0 when the user has none.
        /// </summary>
        public Resource GetResource(string name)
        {
            Resource resource;
            if (!Resources.TryGetValue(name, out resource))
            {
                resource = new Resource { Name = name };
                Resources[name] = resource;
            }
            return resource;
        }

        /// <summary>
        /// Credits the daily bonus and its buff once its period since LastCollection is over;
        /// null while it is not.
        /// </summary>
        public Resource CollectBonus()
        {
            if (DateTime.Now - LastCollection < TimeSpan.FromMinutes(DailyBonusMinuteDuration))
            {
                return null;
            }
            var credit = new Resource { Name = "Credits", Count = DailyBonusAmount + DailyBonusCreditBuff };
            Credits += credit.Count;
            LastCollection = DateTime.Now;
            return credit;
        }

        public void GrantWinPoints(double points)
        {
            WinPoints += points;
        }

        public void UpdateResource(Resource resource)
        {
            GetResource(resource.Name).Count += resource.Count;
        }
    }
}
