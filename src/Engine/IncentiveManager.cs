using System;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Reminders to come back; no notification service is rebuilt, so a reminder is logged.
    /// </summary>
    public class IncentiveManager
    {
        private static IncentiveManager instance;

        public static IncentiveManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IncentiveManager();
                }
                return instance;
            }
        }

        public DateTime DailyBonusReminder { get; private set; }

        /// <summary>
        /// Replaces the pending daily-bonus reminder with one for when the bonus is next ready.
        /// </summary>
        public void FlushAndCreateDailyBonusIncentive()
        {
            var user = UserManager.Instance.User;
            DailyBonusReminder = user.LastCollection + TimeSpan.FromMinutes(user.DailyBonusMinuteDuration);
            Debug.Log("Daily bonus reminder at " + DailyBonusReminder.ToString("u"));
        }
    }
}
