namespace Engine.Config
{
    /// <summary>
    /// A slice of the daily bonus wheel and how often it comes up against the others.
    /// </summary>
    public class WheelReward
    {
        public string RewardType;
        public int Weight;
    }
}
