// Stands in for the game's CDN: serves, over HTTP on 127.0.0.1, the files of the Cdn folder (the version config) at the address the shipped cdn.json gives for them.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

public partial class GameServer
{
    private HttpListener cdnListener;
    private Thread cdnThread;

    /// <summary>
    /// Listens on the port of the version config's url in the cdn.json beside this program; no
    /// such url on this machine, no CDN.
    /// </summary>
    private void StartCdn()
    {
        string cdn = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PersistentData", "cdn.json"));
        Match url = Regex.Match(cdn, @"""versionConfigURL""\s*:\s*""http://127\.0\.0\.1:(\d+)/");
        if (!url.Success)
        {
            return;
        }
        cdnListener = new HttpListener();
        cdnListener.Prefixes.Add("http://127.0.0.1:" + url.Groups[1].Value + "/");
        cdnListener.Start();
        cdnThread = new Thread(CdnLoop);
        cdnThread.IsBackground = true;
        cdnThread.Name = "GameServer CDN:" + url.Groups[1].Value;
        cdnThread.Start(cdnListener);
        Log("CDN on 127.0.0.1:" + url.Groups[1].Value);
    }

    private void StopCdn()
    {
        if (cdnListener == null)
        {
            return;
        }
        cdnListener.Close();
        cdnListener = null;
        cdnThread.Join();
        cdnThread = null;
    }

    private void CdnLoop(object state)
    {
        HttpListener listening = (HttpListener)state;
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listening.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            string root = Path.Combine(AppContext.BaseDirectory, "Cdn");
            string file = Path.GetFullPath(Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/')));
            HttpListenerResponse response = context.Response;
            if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
            {
                byte[] bytes = File.ReadAllBytes(file);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                response.StatusCode = 404;
            }
            Log("CDN " + context.Request.Url.AbsolutePath + ": " + response.StatusCode);
            response.Close();
        }
    }
}
