using System.Collections.Generic;

namespace Engine
{
    /// <summary>
    /// The machines on one lobby page; Variant, when set, is the "Bundles" bucket it is for.
    /// </summary>
    public class LobbyLayoutConfig
    {
        public List<string> Machines = new List<string>();
        public int? Variant;
    }
}
