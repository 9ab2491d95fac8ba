/*
 * Find-pair settings, filled in from a JSON stream; Prizes is the pool the round deals from.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Engine
{
    public class FindPairConfig
    {
        public string Name;
        public List<GraphicAndResource> Prizes = new List<GraphicAndResource>();

        public FindPairConfig(Stream stream)
        {
            JsonConvert.PopulateObject(new StreamReader(stream).ReadToEnd(), this);
        }
    }
}
