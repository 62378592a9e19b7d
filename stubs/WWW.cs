// Stand-in for Unity's WWW: a GET over HTTP through HttpClient, finished before the constructor
// returns, so `yield return www` resumes on the next frame. The setting WWW_HOST (an environment
// variable, for example http://127.0.0.1:8000), when set, replaces each URL's scheme and host and
// keeps its path and query, so the fixed hosts that the scripts name reach a server on this machine.
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly byte[] bytes = new byte[0];

        public WWW(string url)
        {
            try
            {
                string host = Environment.GetEnvironmentVariable("WWW_HOST");
                if (!string.IsNullOrEmpty(host))
                {
                    url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
                }
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// Null on success, else the reason.
        /// </summary>
        public string error { get; private set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// Sets the texture to the size in a PNG's header; other data leaves it as it was.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes.Length >= 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG")
            {
                texture.width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
                texture.height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
