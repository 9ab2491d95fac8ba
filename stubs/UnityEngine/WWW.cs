// Stand-in for Unity's WWW: fetches a file:// or http:// URL in the background; a coroutine that
// yields it resumes once it is done. A relative file:// path is under the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction
    {
        private static readonly Dictionary<string, Task<byte[]>> cache = new Dictionary<string, Task<byte[]>>();
        private readonly Task<byte[]> download;
        private readonly string url;

        public WWW(string url)
            : this(url, Fetch(url))
        {
        }

        private WWW(string url, Task<byte[]> download)
        {
            this.url = url;
            this.download = download;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var key = version + " " + url;
            // The cache is this static dictionary and lasts only as long as the process; Unity
            // keeps downloaded bundles in a disk cache across runs.
            if (!cache.ContainsKey(key) || cache[key].IsFaulted)
            {
                cache[key] = Fetch(url);
            }
            return new WWW(url, cache[key]);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public float progress
        {
            // Only ever 0 or 1; Unity reports fractions while the download runs.
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.InnerException.Message : null; }
        }

        public Texture2D texture
        {
            get { return new Texture2D { name = Path.GetFileNameWithoutExtension(url) }; }
        }

        public AssetBundle assetBundle
        {
            get { return new AssetBundle(download.Result); }
        }

        private static Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://"))
            {
                var path = Path.Combine(AppContext.BaseDirectory, url.Substring("file://".Length));
                return Task.Run(() => File.ReadAllBytes(path));
            }
            return new HttpClient().GetByteArrayAsync(url);
        }
    }
}
