using System.Collections.Generic;

namespace Engine
{
    public class User
    {
        public Dictionary<string, Resource> Resources = new Dictionary<string, Resource>();
        public Dictionary<string, int> Experiments = new Dictionary<string, int>();
        public UserStats Stats = new UserStats();
        public UserLevel Level = new UserLevel();
        public double Credits;
        public BundleConfig LastBundleConfig = new BundleConfig();

        /// <summary>
        /// The resource by name, added with a count of 0 when the user has none.
        /// </summary>
        public Resource GetResource(string name)
        {
            Resource resource;
            if (!Resources.TryGetValue(name, out resource))
            {
                resource = new Resource { Name = name };
                Resources[name] = resource;
            }
            return resource;
        }

        public void UpdateResource(Resource resource)
        {
            GetResource(resource.Name).Count += resource.Count;
        }
    }
}
