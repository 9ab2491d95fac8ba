/*
 * The kinds of carousel entry, each mapped to its own prefab in the lobby.
 */
namespace Engine
{
    public enum CarouselType
    {
        Card,
        CrossPromo,
        Sale
    }
}
