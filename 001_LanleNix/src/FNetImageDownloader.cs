/*
 * Loads images from URLs into Texture2D, keeping a disk cache under the persistent data path.
 * SetAsyncImage registers a listener per cache file name, then starts a coroutine that either
 * downloads and writes the file or loads the cached copy, optionally checking an MD5. Both paths
 * end in DownloadFinished, which notifies every listener for that name and removes the entry. The
 * singleton is created on first access of Instance, which also creates the cache folder.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

public class FNetImageDownloader : MonoBehaviour
{

    /// <summary>
    /// Cache folder; every cache file path is this folder plus the result of GetFileName.
    /// </summary>
    static readonly string path = Application.persistentDataPath + "/ImageCache/";

    /// <summary>
    /// Callback that receives the outcome. After an MD5 mismatch on download, texture is still
    /// passed even though isSuccess is false.
    /// </summary>
    public interface ILoadImgListener
    {
        void OnLoadEnd(bool isSuccess, Texture2D texture);
    }

    private static FNetImageDownloader _instance;

    public static FNetImageDownloader Instance
    {
        get
        {
            // On first use, creates the cache directory if needed and a new GameObject carrying
            // this component.
            if (null == _instance)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                var curObj = new GameObject();
                curObj.name = "FNetImageDownloader";
                curObj.AddComponent<FNetImageDownloader>();
                _instance = curObj.GetComponent<FNetImageDownloader>();
            }

            return _instance;
        }
    }

    #region IMPLEMENT
    /// <summary>
    /// Pending listeners keyed by cache file name rather than full url, so two urls ending in the
    /// same name share one entry and one cache file.
    /// </summary>
    private Dictionary<string, List<ILoadImgListener>> _loadDict = new Dictionary<string, List<ILoadImgListener>>();

    private MD5 _md5CheckSum = new MD5CryptoServiceProvider();
    #endregion


    #region  INTERFACE
    /// <summary>
    /// A null or empty url, or a url without '/', reports failure at once. A listener already
    /// waiting on the file is not added again and starts no new load. Otherwise every call starts
    /// its own coroutine, even if the file is already pending; the first to finish notifies all
    /// listeners and removes the entry, so later finishes find nothing to notify.
    /// </summary>
    public void SetAsyncImage(string url, ILoadImgListener l, string md5 = null, bool isReload = false)
    {
        if (string.IsNullOrEmpty(url))
        {
            if (l != null)
                l.OnLoadEnd(false, null);
            return;
        }
        string fileName = GetFileName(url);
        if (fileName == string.Empty)
        {
            FFileLogger.LogError(string.Format("FNetImageDownloader::SetAsyncImage fileName error!url:{0}", url));
            if (l != null)
                l.OnLoadEnd(false, null);
            return;
        }
        if (_loadDict.ContainsKey(fileName))
        {
            if (_loadDict[fileName].Contains(l))
                return;
            _loadDict[fileName].Add(l);
        }
        else
        {
            var newL = new List<ILoadImgListener>() { l };
            _loadDict.Add(fileName, newL);
        }

        // isReload forces a fresh download even when the file is cached.
        if (!File.Exists(path + fileName) || isReload)
        {
            StartCoroutine(DownloadImage(url, fileName, md5));
        }
        else
        {
            StartCoroutine(LoadLocalImage(url, fileName, md5));
        }
    }

    /// <summary>
    /// Removes only the listener. The load continues, and an entry with an empty list stays until
    /// DownloadFinished removes it.
    /// </summary>
    public void CanceLoadImage(string url, ILoadImgListener l)
    {
        var fileName = GetFileName(url);
        if (fileName == string.Empty)
        {
            FFileLogger.LogError(string.Format("FNetImageDownloader::SetAsyncImage fileName error!url:{0}", url));
            return;
        }
        if (!_loadDict.ContainsKey(fileName))
            return;
        if (_loadDict[fileName].Contains(l))
        {
            _loadDict[fileName].Remove(l);
        }
    }

    /// <summary>
    /// Returns the text from the last '/' to the end, slash included: 'a/b.png' gives '/b.png'. A
    /// url without '/' gives string.Empty, which callers treat as an error.
    /// </summary>
    public string GetFileName(string url)
    {
        int index = url.LastIndexOf('/');
        if (index == -1)
        {
            return string.Empty;
        }
        else
        {
            return url.Substring(index, url.Length - index);
        }
    }

    #endregion


    #region IMPLEMENT
    IEnumerator DownloadImage(string url, string fileName, string md5)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
                if (www.error != null)
                {
                   FFileLogger.LogError(string.Format("FNetImageDownloader::LoadLocalImage www.error:{0}", www.error));
                }

            DownloadFinished(fileName, false, null);
            yield break;
        }
        string fullPath = path + fileName;
        // The bytes are written to the cache before the checksum is compared, so a mismatch leaves
        // the file in place and only sets isSuccess to false. With no md5, any download counts as
        // a success.
        File.WriteAllBytes(fullPath, www.bytes);
        DownloadFinished(fileName, string.IsNullOrEmpty(md5) || CheckMD5(www.bytes, md5), www.texture);
    }

    IEnumerator LoadLocalImage(string url, string fileName, string md5)
    {
        var filePath = path + fileName;
        var fileUrl = "file:///" + filePath;
        // A cached file whose MD5 differs is deleted and downloaded again, and that new coroutine
        // reports to the listeners.
        if (!string.IsNullOrEmpty(md5) && !CheckMD5(filePath, md5))
        {
            File.Delete(filePath);
            StartCoroutine(DownloadImage(url, fileName, md5));
            yield break;
        }

        WWW www = new WWW(fileUrl);
        yield return www;
        // Listeners are notified before any error is logged.
        DownloadFinished(fileName, www.isDone && string.IsNullOrEmpty(www.error), www.texture);
        if (www.error != null)
        {
                FFileLogger.LogError(string.Format("FNetImageDownloader::LoadLocalImage www.error:{0}", www.error));
        }

    }

    /// <summary>
    /// Notifies each non-null listener once with the same texture, then drops the entry so a later
    /// request starts a new load.
    /// </summary>
    private void DownloadFinished(string fileName, bool isSuccess, Texture2D texture)
    {
        if (_loadDict.ContainsKey(fileName))
        {
            var list = _loadDict[fileName];
            int i = 0, count = list.Count;
            for (; i < count; i++)
            {
                var listener = list[i];
                if (listener != null)
                    listener.OnLoadEnd(isSuccess, texture);
            }
            _loadDict[fileName].Clear();
            _loadDict.Remove(fileName);
        }
    }

    /// <summary>
    /// Compares the lowercase hex of the digest with md5 in lowercase; a 16-byte digest gives 32
    /// characters. Empty data or an empty md5 returns false.
    /// </summary>
    private bool CheckMD5(byte[] data, string md5)
    {
        if (data == null || data.Length == 0 || string.IsNullOrEmpty(md5))
        {
            return false;
        }
        byte[] result = _md5CheckSum.ComputeHash(data);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
            sb.Append(result[i].ToString("x2"));
        }
        return sb.ToString().Equals(md5.ToLower());
    }

    private bool CheckMD5(string filePath, string md5)
    {
        var data = File.ReadAllBytes(filePath);
        var result = CheckMD5(data, md5);

        return result;
    }
    #endregion
}
