// Stand-in for Unity's Material: a shader and its float values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; set; }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }
}
