// Stand-in for Unity's WWW and WWWForm: a real HTTP request, sent to Engine.ServerBase (path and query kept).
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
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
        readonly string boundary = "----UnityBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\"";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (files.Count == 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var f in fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                MemoryStream ms = new MemoryStream();
                Action<string> w = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                foreach (var f in fields)
                {
                    w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n");
                    w(f.Value + "\r\n");
                }
                foreach (var f in files)
                {
                    w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
                    ms.Write(f.Item2, 0, f.Item2.Length);
                    w("\r\n");
                }
                w("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// How long a coroutine or a reader waits for the answer.
        public static int TimeoutMs = 20000;

        readonly Task task;
        byte[] body = new byte[0];
        string err;
        volatile bool done;

        public string url { get; private set; }

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string target = Rewrite(url);
            task = Task.Run(() => Send(target, postData, headers));
        }

        /// scheme://host[:port] of the URL replaced by Engine.ServerBase.
        public static string Rewrite(string url)
        {
            string b = Engine.ServerBase.TrimEnd('/');
            if (string.IsNullOrEmpty(url)) return b + "/";
            int s = url.IndexOf("://", StringComparison.Ordinal);
            string rest = url;
            if (s >= 0)
            {
                int p = url.IndexOfAny(new[] { '/', '?' }, s + 3);
                rest = p < 0 ? "/" : url.Substring(p);
            }
            if (!rest.StartsWith("/")) rest = "/" + rest;
            return b + rest;
        }

        void Send(string target, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                string contentType = null;
                if (headers != null)
                    foreach (var h in headers)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage resp = client.SendAsync(req).GetAwaiter().GetResult())
                {
                    body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                Exception inner = e;
                while (inner.InnerException != null) inner = inner.InnerException;
                err = inner.Message;
                if (string.IsNullOrEmpty(err)) err = "Request failed";
            }
            finally
            {
                done = true;
            }
        }

        internal void WaitDone()
        {
            if (done) return;
            if (!task.Wait(TimeoutMs) && !done)
            {
                err = "Request timeout";
                done = true;
            }
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1 here, unlike Unity, where progress climbs through fractions while the
        /// download runs.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        /// <summary>
        /// error, bytes, text and texture block the caller in WaitDone until the request ends or
        /// TimeoutMs passes, which sets the error "Request timeout"; Unity's properties do not wait
        /// for the download.
        /// </summary>
        public string error { get { WaitDone(); return err; } }
        public byte[] bytes { get { WaitDone(); return body; } }

        public string text
        {
            get
            {
                WaitDone();
                if (body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF) return Encoding.UTF8.GetString(body, 3, body.Length - 3);
                return Encoding.UTF8.GetString(body);
            }
        }


        public Texture2D texture
        {
            get
            {
                WaitDone();
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(body);
                return t;
            }
        }

        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            return WebUtility.UrlEncode(s);
        }


        /// <summary>
        /// Does nothing, unlike Unity, where Dispose aborts a running download.
        /// </summary>
        public void Dispose() { }
    }
}
