using Newtonsoft.Json;
using UnityEngine;

namespace Engine
{
    public static class PlatformConstants
    {
        /// <summary>
        /// The config in the resource named after its type, null when there is none.
        /// </summary>
        public static T GetConfig<T>() where T : class
        {
            var asset = Resources.Load(typeof(T).Name) as TextAsset;
            return asset == null ? null : JsonConvert.DeserializeObject<T>(asset.text);
        }
    }
}
