// Stand-in for Unity's AssetBundle: here a bundle is a zip file of text assets.
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly byte[] data;

        internal AssetBundle(byte[] data)
        {
            this.data = data;
        }

        public Object LoadAsset(string name)
        {
            using (var zip = new ZipArchive(new MemoryStream(data)))
            {
                var entry = zip.Entries.FirstOrDefault(e => Path.GetFileNameWithoutExtension(e.Name) == name);
                if (entry == null)
                {
                    return null;
                }
                using (var stream = entry.Open())
                {
                    var bytes = new MemoryStream();
                    stream.CopyTo(bytes);
                    return Resources.Asset(name, Path.GetExtension(entry.Name), bytes.ToArray());
                }
            }
        }
    }
}
