/*
 * A sale, identified only by its name.
 */
namespace Engine
{
    public class Sale
    {
        public string Name;
    }
}
