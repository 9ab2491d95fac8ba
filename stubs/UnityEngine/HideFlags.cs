// Stand-in for Unity's HideFlags: a hidden object is left out of the host's listing.
namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1
    }
}
