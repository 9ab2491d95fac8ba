/*
 * Log categories; VIP is the only group defined.
 */
namespace Engine
{
    public enum LogGroups
    {
        VIP
    }
}
