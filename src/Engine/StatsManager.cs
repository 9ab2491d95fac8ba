/*
 * Writes analytics events and heartbeat amounts to the Unity log through a lazily created
 * singleton. Both shorter LogEvent paths end in the five-argument overload.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Analytics events; there is no analytics server here, so each event is written to the log.
    /// </summary>
    public class StatsManager
    {
        private static StatsManager instance;

        public static StatsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StatsManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Logs as untimed, with a value of 0 and no flush.
        /// </summary>
        public void LogEvent(string name, Dictionary<string, object> data)
        {
            LogEvent(name, data, false, 0L, false);
        }

        /// <summary>
        /// Only the name and data are written, as key=value pairs joined by commas; timed, value
        /// and flush do not change the output. A null data throws from Select.
        /// </summary>
        public void LogEvent(string name, Dictionary<string, object> data, bool timed, long value, bool flush)
        {
            Debug.Log("event " + name + " " + string.Join(", ", data.Select(d => d.Key + "=" + d.Value)));
        }

        /// <summary>
        /// Uses an empty dictionary, so only the event name is logged.
        /// </summary>
        public void QuickEvent(string name)
        {
            LogEvent(name, new Dictionary<string, object>());
        }

        public void AppendHeartbeatStatsData(string kind, string source, double amount)
        {
            Debug.Log("heartbeat " + kind + " " + source + " " + amount);
        }
    }
}
