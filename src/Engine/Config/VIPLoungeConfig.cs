namespace Engine.Config
{
    /// <summary>
    /// A lounge card: its machine and the tier, counted from 1, that unlocks it.
    /// </summary>
    public class VIPLoungeConfig
    {
        public string MachineName;
        public int UnlockTier;
    }
}
