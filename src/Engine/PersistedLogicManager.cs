/*
 * A lazily created singleton that holds a machine filter and switches the jackpot reset logic,
 * which here only writes a log line on each start or suspend.
 */
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Logic that runs across levels; the progressive jackpots' reset is switched on or off here.
    /// </summary>
    public class PersistedLogicManager
    {
        private static PersistedLogicManager instance;

        public static PersistedLogicManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PersistedLogicManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Null until SetMachineFilter is called, which stores the name as given.
        /// </summary>
        public string MachineFilter { get; private set; }

        public void SetMachineFilter(string machine)
        {
            MachineFilter = machine;
        }

        public void StartJackpotResetLogic()
        {
            Debug.Log("Jackpot reset logic started");
        }

        public void SuspendJackpotResetLogic()
        {
            Debug.Log("Jackpot reset logic suspended");
        }
    }
}
