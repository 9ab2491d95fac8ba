// Stand-in for Unity's Resources: a file under Resources/ beside the program, by its path without extension.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            var file = Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault();
            return file == null ? null : Asset(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file));
        }

        /// <summary>
        /// Makes the asset a file holds from its extension: a sound or, else, a text asset.
        /// </summary>
        internal static Object Asset(string name, string extension, byte[] bytes)
        {
            if (extension == ".wav")
            {
                return new AudioClip { name = name };
            }
            return new TextAsset(name, bytes);
        }
    }
}
