// Stand-in for the engine's WWW download class: a real HTTP GET. When the environment variable
// MESSAGE_SERVER_URL is set (e.g. "http://127.0.0.1:8080") it replaces the URL's scheme and host.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly Task download;

        public string url;
        public string text;
        /// <summary>Null on success; the failure message or "HTTP code" otherwise.</summary>
        public string error;

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        /// <summary>A coroutine that yields this waits until the download is done.</summary>
        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public WWW(string url)
        {
            string server = Environment.GetEnvironmentVariable("MESSAGE_SERVER_URL");
            if (!string.IsNullOrEmpty(server))
            {
                url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            }
            this.url = url;
            download = Get(url);
        }

        private async Task Get(string address)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(address);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP " + (int)response.StatusCode;
                }
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
        }
    }
}
