/*
 * A named resource amount; User.UpdateResource adds Count onto the stored one.
 */
namespace Engine
{
    public class Resource
    {
        public string Name;
        public double Count;
    }
}
