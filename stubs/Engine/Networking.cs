// Stand-in for UnityEngine.Networking: web requests over HttpClient, finished on the frame loop.
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        static readonly HttpClient client = new HttpClient();
        readonly string url;
        readonly HttpContent content;
        public int timeout;
        public Result result { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        internal UnityWebRequest(string url, HttpContent content = null)
        {
            this.url = url;
            this.content = content;
        }

        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest(uri, new FormUrlEncodedContent(form.fields));

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Host.requests++;
            Task.Run(async () =>
            {
                Result answer = Result.ConnectionError;
                string message = null;
                long code = 0;
                byte[] data = null;
                try
                {
                    using var cancel = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan);
                    using var request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
                    using var response = await client.SendAsync(request, cancel.Token);
                    code = (long)response.StatusCode;
                    data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    answer = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    message = response.IsSuccessStatusCode ? null : $"HTTP/1.1 {code} {response.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    message = e is OperationCanceledException ? "Request timeout" : e.Message;
                }
                Host.Post(() =>
                {
                    result = answer;
                    error = message;
                    responseCode = code;
                    downloadHandler.data = data;
                    Host.requests--;
                    operation.Finish();
                });
            });
            return operation;
        }

        internal string fileName => Path.GetFileName(new Uri(url).AbsolutePath);

        /// <summary>
        /// Dispose does nothing in this stub, while Unity's releases the request and its handlers.
        /// </summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        internal byte[] data;
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    // A texture with the PNG's width and height, no pixels.
    public static class DownloadHandlerTexture
    {
        public static Texture2D GetContent(UnityWebRequest www)
        {
            var d = www.downloadHandler.data;
            return new Texture2D(d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19], d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23]) { name = www.fileName };
        }
    }

    // A clip named after the file.
    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www) => new AudioClip { name = www.fileName };
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri);
    }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// The audioType argument is ignored here, while Unity uses it to decode the downloaded
        /// clip.
        /// </summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new UnityWebRequest(uri);
    }
}
