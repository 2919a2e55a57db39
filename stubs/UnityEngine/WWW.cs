// Stand-in for the Unity engine's WWW: a real HTTP GET through HttpClient with the given headers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Starts the request on a thread-pool task as soon as it is built and sets isDone when it
    /// ends; it sends a GET even when postData is given, unlike Unity, which then posts that data.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;

        public string url { get; private set; }
        public string error { get; private set; }

        /// <summary>
        /// Header names upper-cased, as the engine gives them.
        /// </summary>
        public Dictionary<string, string> responseHeaders { get; private set; }
        public bool isDone { get { return done; } }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
            foreach (KeyValuePair<string, string> header in headers)
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        responseHeaders = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(",", h.Value));
                        if (!response.IsSuccessStatusCode)
                        {
                            error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }
    }
}
