// Stands in for the IIPS SDK's DataDownloader: fetches http(s), file:// urls or local paths into files in the background; progress, success and errors wait for the data manager's poll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace IIPSMobile
{
    public class DataDownloader : IIPSMobileDownloaderInterface
    {
        public class DownloadInfo
        {
            /// <summary>
            /// Bytes of the task written so far.
            /// </summary>
            public ulong downloadSize;
        }

        // Error codes passed to OnDownloadError.
        private const uint ERROR_FETCH_FAILED = 1;
        private const uint ERROR_WRITE_FAILED = 2;

        private const int CHUNK_SIZE = 64 * 1024;
        private static readonly HttpClient http = new HttpClient();

        private IIPSMobileDownloadCallbackInterface callback;
        /// <summary>
        /// Task ids count up from 0 in the order of DownloadLocalData calls.
        /// </summary>
        private uint nextTaskId;
        private readonly Queue<Action> finished = new Queue<Action>();

        public bool Init(IIPSMobileDownloadCallbackInterface callback)
        {
            if (callback == null)
            {
                return false;
            }
            this.callback = callback;
            return true;
        }

        /// <summary>
        /// Starts fetching url into targetPath and gives the task's id. With overwrite false an
        /// existing file counts as done.
        /// </summary>
        public bool DownloadLocalData(string url, string targetPath, int priority, ref uint taskId, bool overwrite)
        {
            if (callback == null || string.IsNullOrEmpty(url) || string.IsNullOrEmpty(targetPath))
            {
                return false;
            }
            uint id = nextTaskId++;
            taskId = id;
            if (!overwrite && File.Exists(targetPath))
            {
                Post(delegate { callback.OnDownloadSuccess(id); });
                return true;
            }
            Task.Run(delegate { Fetch(id, url, targetPath); });
            return true;
        }

        internal void Poll()
        {
            while (true)
            {
                Action next;
                lock (finished)
                {
                    if (finished.Count == 0)
                    {
                        return;
                    }
                    next = finished.Dequeue();
                }
                next();
            }
        }

        private void Fetch(uint id, string url, string targetPath)
        {
            Stream source = null;
            uint error = ERROR_FETCH_FAILED;
            try
            {
                Uri uri;
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    HttpResponseMessage response = http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead).Result;
                    response.EnsureSuccessStatusCode();
                    source = response.Content.ReadAsStreamAsync().Result;
                }
                else
                {
                    source = File.OpenRead(uri != null && uri.IsFile ? uri.LocalPath : url);
                }
                string partPath = targetPath + ".part";
                error = ERROR_WRITE_FAILED;
                using (FileStream target = File.Create(partPath))
                {
                    byte[] chunk = new byte[CHUNK_SIZE];
                    ulong written = 0;
                    while (true)
                    {
                        error = ERROR_FETCH_FAILED;
                        int read = source.Read(chunk, 0, chunk.Length);
                        if (read <= 0)
                        {
                            break;
                        }
                        error = ERROR_WRITE_FAILED;
                        target.Write(chunk, 0, read);
                        written += (ulong)read;
                        DownloadInfo info = new DownloadInfo();
                        info.downloadSize = written;
                        Post(delegate { callback.OnDownloadProgress(id, info); });
                    }
                }
                error = ERROR_WRITE_FAILED;
                File.Move(partPath, targetPath, true);
                Post(delegate { callback.OnDownloadSuccess(id); });
            }
            catch (Exception)
            {
                uint code = error;
                Post(delegate { callback.OnDownloadError(id, code); });
            }
            finally
            {
                if (source != null)
                {
                    source.Dispose();
                }
            }
        }

        private void Post(Action action)
        {
            lock (finished)
            {
                finished.Enqueue(action);
            }
        }
    }
}
