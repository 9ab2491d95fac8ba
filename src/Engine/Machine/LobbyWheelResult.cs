/*
 * A daily wheel spin's picked reward and its credits.
 */
using Engine.Config;

namespace Engine.Machine
{
    public class LobbyWheelResult
    {
        public WheelReward WheelReward;
        public double CreditGain;
    }
}
