// Stand-in for the Unity engine's WWW: fetches a file:// or http(s) URL in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = Task.Run(() => url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
                ? File.ReadAllBytes(new Uri(url).LocalPath)
                : client.GetByteArrayAsync(url).GetAwaiter().GetResult());
        }

        public bool isDone { get { return download.IsCompleted; } }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.GetBaseException().Message : null; }
        }

        public byte[] bytes
        {
            get { return isDone && !download.IsFaulted ? download.Result : new byte[0]; }
        }

        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Dispose does nothing here, so the background read or request keeps running; Unity's WWW
        /// aborts and frees its download.
        /// </summary>
        public void Dispose() { }
    }
}
