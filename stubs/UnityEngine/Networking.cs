// Stand-in for UnityEngine.Networking's UnityWebRequest: it reads local files, such as those under
// streamingAssetsPath; anything else is a network error. DownloadHandlerTexture reads a PNG's size.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public static Texture2D GetContent(UnityWebRequest request)
        {
            var png = request.downloadHandler.data;
            int Read(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
            // Only the width and height are read from the PNG header, and no pixels are decoded,
            // unlike Unity, which loads the image.
            return new Texture2D(Read(16), Read(20)) { name = Path.GetFileNameWithoutExtension(request.url) };
        }
    }

    public class UnityWebRequest
    {
        public string url { get; private set; }
        public DownloadHandler downloadHandler { get; private set; }
        public bool isNetworkError { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri, downloadHandler = new DownloadHandler() };

        internal static UnityWebRequest GetTexture(string uri) => new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerTexture() };

        public AsyncOperation Send()
        {
            var path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path))
                downloadHandler.data = File.ReadAllBytes(path);
            else
                isNetworkError = true;
            // The request is done by the time Send returns, unlike Unity, where the download
            // finishes on later frames.
            return new AsyncOperation { isDone = true, progress = 1 };
        }

        /// <summary>Releases the downloaded data.</summary>
        public void Dispose()
        {
            downloadHandler = null;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => UnityWebRequest.GetTexture(uri);
    }
}
