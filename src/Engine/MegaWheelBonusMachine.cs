/*
 * Start casts the view to MegaWheelBonusView, so a view of any other type throws
 * InvalidCastException, and hands it the configured slice payouts.
 */
namespace Engine
{
    /// <summary>
    /// Hands the wheel its slice payouts.
    /// </summary>
    public class MegaWheelBonusMachine : IBonusMachine
    {
        private readonly MegaWheelConfig config;

        public MegaWheelBonusMachine(MegaWheelConfig config)
        {
            this.config = config;
        }

        public double Win { get; private set; }

        public void Start(IBonusView view)
        {
            ((MegaWheelBonusView)view).Populate(config.Payouts);
        }
    }
}
