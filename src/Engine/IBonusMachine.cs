namespace Engine
{
    /// <summary>
    /// A bonus round's rules: it plays the round on its view and knows what the round won.
    /// </summary>
    public interface IBonusMachine
    {
        double Win { get; }

        void Start(IBonusView view);
    }
}
