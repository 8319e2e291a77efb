// Stand-in for the Unity engine: WWW and WWWForm (real HTTP through one shared HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();
        public Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] result;
        string err;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(() => Run(HttpMethod.Get, null, null));
        }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Run(HttpMethod.Post, postData, headers));
        }

        async Task Run(HttpMethod method, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                // A file path or file:// URL is read from disk.
                Uri uri;
                if (Path.IsPathRooted(url) || (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile))
                {
                    string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
                    result = await File.ReadAllBytesAsync(path);
                    return;
                }
                using (var req = new HttpRequestMessage(method, url))
                {
                    if (postData != null)
                    {
                        var content = new ByteArrayContent(postData);
                        string type = "application/x-www-form-urlencoded";
                        if (headers != null)
                            foreach (var h in headers)
                            {
                                if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) type = h.Value;
                                else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        content.Headers.TryAddWithoutValidation("Content-Type", type);
                        req.Content = content;
                    }
                    using (var resp = await client.SendAsync(req))
                    {
                        result = await resp.Content.ReadAsByteArrayAsync();
                        if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                err = e.GetBaseException().Message;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Jumps straight from 0 to 1 when the task finishes, unlike Unity's WWW, which reports
        /// fractional progress during a download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone && result != null ? result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        /// <summary>
        /// Does nothing, so an unfinished request keeps running, unlike Unity, where Dispose aborts
        /// a download still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
