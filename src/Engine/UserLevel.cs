/*
 * The user's level, starting at 1, with level-tied values.
 */
namespace Engine
{
    public class UserLevel
    {
        public int LevelNum = 1;
        public double LowBalanceThreshold0;
        public double WinPointsOnCollect;
    }
}
