// Stands in for the Unity engine: UnityEngine.WWW, a download that runs in the background
// (http/https through HttpClient, file:// from disk) and that a coroutine can wait on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable, IAsyncWait
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true })
        {
            Timeout = TimeSpan.FromSeconds(30)
        };

        readonly string m_Url;
        volatile bool m_IsDone;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        Texture2D m_Texture;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            m_Url = url ?? string.Empty;
            Task.Run(() => Fetch(postData, headers));
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call starts a fresh download.
        /// Unity's version keeps asset bundles in its cache by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return m_IsDone; } }
        public string error { get { return m_IsDone ? m_Error : null; } }
        public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }
        public Dictionary<string, string> responseHeaders { get { return m_IsDone ? m_ResponseHeaders : new Dictionary<string, string>(); } }

        bool IAsyncWait.IsDone { get { return m_IsDone; } }

        public string text { get { return TextAsset.Decode(bytes); } }

        // The downloaded image as a texture (its size; see Texture2D.LoadImage).
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }

        // Asset bundles are built for a real player; downloaded data never is one here.
        public AssetBundle assetBundle
        {
            get
            {
                if (m_IsDone && m_Error == null) Debug.LogError("The AssetBundle '" + m_Url + "' can't be loaded because it was not built for this player.");
                // Always null here, whereas Unity's WWW loads the downloaded bundle.
                return null;
            }
        }

        /// <summary>
        /// Empty here, so the background fetch runs on. Unity's Dispose aborts an unfinished
        /// download and frees its data.
        /// </summary>
        public void Dispose() { }

        async Task Fetch(byte[] postData, Hashtable headers)
        {
            try
            {
                Uri uri;
                if (!Uri.TryCreate(m_Url, UriKind.Absolute, out uri))
                {
                    m_Error = "<url> malformed";
                }
                else if (uri.Scheme == Uri.UriSchemeFile)
                {
                    if (File.Exists(uri.LocalPath)) m_Bytes = File.ReadAllBytes(uri.LocalPath);
                    else m_Error = "Couldn't open file " + uri.LocalPath;
                }
                else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    await Download(uri, postData, headers);
                }
                else
                {
                    m_Error = "<url> unsupported URL";
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                m_IsDone = true;
            }
        }

        async Task Download(Uri uri, byte[] postData, Hashtable headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
            {
                foreach (DictionaryEntry h in headers)
                {
                    string name = h.Key.ToString();
                    string value = h.Value != null ? h.Value.ToString() : string.Empty;
                    if (request.Headers.TryAddWithoutValidation(name, value)) continue;
                    if (request.Content != null)
                    {
                        request.Content.Headers.Remove(name);
                        request.Content.Headers.TryAddWithoutValidation(name, value);
                    }
                }
            }
            using (HttpResponseMessage response = await s_Client.SendAsync(request))
            {
                Dictionary<string, string> found = new Dictionary<string, string>();
                found["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) found[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) found[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                m_ResponseHeaders = found;
                m_Bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }

        public Hashtable headers
        {
            get
            {
                Hashtable h = new Hashtable();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    parts.Add(WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value));
                }
                return System.Text.Encoding.UTF8.GetBytes(string.Join("&", parts.ToArray()));
            }
        }
    }
}
