using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Engine
{
    /// <summary>
    /// The wheel's slice payouts, clockwise from the top.
    /// </summary>
    public class MegaWheelConfig
    {
        public List<double> Payouts = new List<double>();

        public static MegaWheelConfig FromFile(Stream stream)
        {
            return JsonConvert.DeserializeObject<MegaWheelConfig>(new StreamReader(stream).ReadToEnd());
        }
    }
}
