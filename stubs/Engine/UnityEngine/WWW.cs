// Stand-in for UnityEngine.WWW and WWWForm: an HTTP GET (or POST when data or a form is given) run in the background and polled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        readonly object _lock = new object();
        bool _isDone;
        byte[] _bytes = new byte[0];
        string _error;
        Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
        HttpWebRequest _request;
        float _uploadProgress;
        AssetBundle _assetBundle;
        Texture2D _texture;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        // A form without fields (nothing adds any): a POST with an empty body.
        public WWW(string url, WWWForm form) : this(url, new byte[0], null) { }

        public WWW(string url, byte[] postData, System.Collections.Hashtable headers)
        {
            ThreadPool.QueueUserWorkItem(_ => Run(url, postData, headers));
        }

        void Run(string url, byte[] postData, System.Collections.Hashtable headers)
        {
            byte[] body = new byte[0];
            string error = null;
            var responseHeaders = new Dictionary<string, string>();
            try
            {
                _request = (HttpWebRequest)System.Net.WebRequest.Create(url);
                _request.Timeout = 30000;
                if (headers != null) // Content-Length is the body's own
                    foreach (System.Collections.DictionaryEntry h in headers)
                    {
                        if (string.Equals((string)h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) _request.ContentType = (string)h.Value;
                        else if (!string.Equals((string)h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)) _request.Headers[(string)h.Key] = Convert.ToString(h.Value);
                    }
                if (postData != null)
                {
                    _request.Method = "POST";
                    if (_request.ContentType == null) _request.ContentType = "application/x-www-form-urlencoded";
                    _request.ContentLength = postData.Length;
                    using (Stream s = _request.GetRequestStream()) s.Write(postData, 0, postData.Length);
                }
                lock (_lock) _uploadProgress = 1f;
                HttpWebResponse response;
                try { response = (HttpWebResponse)_request.GetResponse(); }
                catch (WebException e)
                {
                    response = e.Response as HttpWebResponse;
                    if (response == null) throw;
                    error = (int)response.StatusCode + " " + response.StatusDescription;
                }
                using (response)
                using (Stream s = response.GetResponseStream())
                using (var mem = new MemoryStream())
                {
                    s.CopyTo(mem);
                    body = mem.ToArray();
                    foreach (string key in response.Headers.AllKeys) responseHeaders[key.ToUpperInvariant()] = response.Headers[key];
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            lock (_lock)
            {
                _bytes = body;
                _error = error;
                _responseHeaders = responseHeaders;
                _isDone = true;
            }
        }

        public bool isDone { get { lock (_lock) return _isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public byte[] bytes { get { lock (_lock) return _bytes; } }
        public int size { get { return bytes.Length; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public string error { get { lock (_lock) return _error; } }
        public Dictionary<string, string> responseHeaders { get { lock (_lock) return _responseHeaders; } }
        public float uploadProgress { get { lock (_lock) return _uploadProgress; } }

        /// <summary>The download as an asset bundle (not unpacked); null until done or on error.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone || error != null) return null;
                return _assetBundle ?? (_assetBundle = new AssetBundle());
            }
        }

        /// <summary>The downloaded bytes as a texture (kept, not decoded); null until done or on error.</summary>
        public Texture2D texture
        {
            get
            {
                if (!isDone || error != null) return null;
                return _texture ?? (_texture = new Texture2D(bytes));
            }
        }

        public void Dispose()
        {
            if (!isDone && _request != null) _request.Abort();
        }
    }

    public sealed class WWWForm
    {
    }

    public sealed class AssetBundle : Object
    {
        internal AssetBundle() { }
    }
}
