using System;
using System.Collections.Generic;
using System.Linq;
using Engine.Config;

namespace Engine.Machine
{
    /// <summary>
    /// The daily bonus wheel: once the period since the last collection is over, a spin picks a
    /// reward by weight and credits its payout.
    /// </summary>
    public class LobbyDailyBonusWheelMachine
    {
        private readonly List<WheelReward> rewards;
        private readonly Dictionary<string, double> payouts;
        private readonly Random random;
        private readonly User user;

        /// <summary>
        /// random may be null for Unity's.
        /// </summary>
        public LobbyDailyBonusWheelMachine(List<WheelReward> rewards, Dictionary<string, double> payouts, Random random, User user)
        {
            this.rewards = rewards;
            this.payouts = payouts;
            this.random = random;
            this.user = user;
        }

        public bool CanSpin()
        {
            return DateTime.Now - user.LastCollection >= TimeSpan.FromMinutes(user.DailyBonusMinuteDuration);
        }

        public Dictionary<string, double> GetPayoutMap()
        {
            return payouts;
        }

        public LobbyWheelResult Spin()
        {
            if (!CanSpin())
            {
                return null;
            }
            var total = rewards.Sum(r => r.Weight);
            var roll = random == null ? UnityEngine.Random.Range(0, total) : random.Next(total);
            var reward = rewards.First(r => (roll -= r.Weight) < 0);
            var result = new LobbyWheelResult { WheelReward = reward, CreditGain = payouts[reward.RewardType] };
            user.Credits += result.CreditGain;
            user.LastCollection = DateTime.Now;
            UserManager.Instance.Save();
            return result;
        }
    }
}
