// Stand-in for Unity's TextAsset: the bytes of a data file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }
}
