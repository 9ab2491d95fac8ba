using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Engine
{
    /// <summary>
    /// The HiLo ladder: the amount won at each rung, from the bottom.
    /// </summary>
    public class HiLoConfig
    {
        public List<double> WinTable = new List<double>();

        public HiLoConfig(Stream stream)
        {
            JsonConvert.PopulateObject(new StreamReader(stream).ReadToEnd(), this);
        }
    }
}
