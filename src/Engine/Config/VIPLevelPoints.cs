namespace Engine.Config
{
    /// <summary>
    /// The VIP points a player of this level is granted once, when VIP starts.
    /// </summary>
    public class VIPLevelPoints
    {
        public int Level;
        public double Points;
    }
}
