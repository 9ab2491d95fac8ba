// Stand-in for Unity's Renderer: its own copy of a material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material instance;

        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material();
                }
                return instance;
            }
        }
    }
}
