namespace Engine
{
    public class ManagedGameConfig
    {
        /// <summary>
        /// "CollectCoin" collects the daily bonus at once; any other type spins the wheel.
        /// </summary>
        public string DailyBonusType;
    }
}
