using UnityEngine;

namespace Engine
{
    /// <summary>
    /// The log, by group.
    /// </summary>
    public static class DLog
    {
        public static void Log(LogGroups group, string message)
        {
            Debug.Log("[" + group + "] " + message);
        }
    }
}
