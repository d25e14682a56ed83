/*
 * Downloads a platform-specific JSON list of advertisement entries and indexes the entries by ID.
 * It also caches each entry's picture on disk so UI code can later load it as a texture.
 * ReadAdvJsonConfigByPlatForm picks the config URL from the login platform and starts ReadAdvJson,
 * which fills advInfoList and advInfoDic and starts one DownloadPic coroutine per named entry.
 * GetAdvImage reads the cached file back by ID, so it returns null until both the list and that
 * entry's file exist. Awake prepares the cache directory and prunes old files, but Instance stays
 * null until InstanceInit is called.
 */
using UnityEngine;

using LitJson;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;



public class FAdvManager : MonoBehaviour
{
    /// <summary>
    /// Age limit in days: Awake deletes any cached picture whose last write is at least this old.
    /// </summary>
    private const int ADV_TEXTURE_SAVE_DAYS = 60;
    
    /// <summary>
    /// Set only by InstanceInit, not by Awake, so Instance is null until that call is made.
    /// </summary>
    private static FAdvManager mInstance;

    /// <summary>
    /// Cache folder with a trailing slash; pictures are stored directly in it under their advName.
    /// </summary>
    private string advTextureDir;

    //广告信息列表
    private List<AdvInfo> advInfoList = new List<AdvInfo>();
    //广告信息列表字典
    public Dictionary<string, AdvInfo> advInfoDic = new Dictionary<string, AdvInfo>();


    /// <summary>
    /// Returns whatever InstanceInit registered, so callers such as FAdvTexture must handle null.
    /// </summary>
    public static FAdvManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    //------------------------------------------------------------------------------
    void Awake()
    {
        // Keeps the manager and its loaded lists alive across scene loads.
        DontDestroyOnLoad(gameObject);

        advTextureDir = FGlobalConfig.AdvTextureDir() + "/";
        if (!Directory.Exists(advTextureDir))
        {
            Directory.CreateDirectory(advTextureDir);
        }

        // Pruning happens only here; removed files are fetched again by DownloadPic on the next
        // config read, since DownloadPic skips only files that still exist.
        CheckClearLocalIcons();
    }

    //------------------------------------------------------------------------------
    public void InstanceInit()
    {
        mInstance = this;
    }

    /// <summary>
    /// After this, GetAdvImage finds no ID and returns null until ReadAdvJson fills the collections
    /// again.
    /// </summary>
    public void ClearAllData()
    {
        advInfoList.Clear();
        advInfoDic.Clear();
    }

    //------------------------------------------------------------------------------
    private void CheckClearLocalIcons()
    {
        DirectoryInfo dir = new DirectoryInfo(advTextureDir);
        FileInfo[] files = dir.GetFiles();
        for (int i = 0; i < files.Length; i++)
        {
            // Age counts from the last write, e.g. a file written 60 days and 1 hour ago gives
            // TimeSpan.Days 60 and is deleted, while 59 days and 23 hours gives 59 and is kept.
            long ticks = System.DateTime.Now.Ticks - files[i].LastWriteTime.Ticks;
            if (new TimeSpan(ticks).Days >= ADV_TEXTURE_SAVE_DAYS)
            {
                files[i].Delete();
            }
        }
    }

    //------------------------------------------------------------------------------
    public void ReadAdvJsonConfigByPlatForm()
    {
        // Stays empty on any platform other than QQ, QQHall or Weixin, so ReadAdvJson then exits
        // without sending a request.
        string advUrl = string.Empty;
        switch (MSDK.Instance.loginRetInfo.platform)
        { 
            case PlatformType.QQ:
            case PlatformType.QQHall:
                advUrl = "http://files.ads-cdn.example/adv/config/QQ_AND_ADV.json";
                break;
            case PlatformType.Weixin:
                advUrl = "http://files.ads-cdn.example/adv/config/WX_AND_ADV.json";
                break;
            default:
                break;
        }
        
        // Rebases the fixed host prefix onto the CDN base held by GMSDK; an empty URL stays empty
        // after Replace.
        advUrl = advUrl.Replace("http://files.ads-cdn.example", GMSDK.Instance.cdnStrings.advURL);
        StartCoroutine(ReadAdvJson(advUrl));
    }

    /// <summary>
    /// Fetches and parses the config, replaces the stored list wholesale, and starts one
    /// DownloadPic per entry with a non-empty advName.
    /// </summary>
    private IEnumerator ReadAdvJson(string url)
    {
        if (url.Equals(string.Empty))
        { 
            yield break;
        }

        WWW www = new WWW(url);
        yield return www;

        // A network error returns before anything is cleared, so the previous list and lookup stay
        // in place.
        if (www.error != null)
        {
            FFileLogger.LogError(string.Format("FAdvManager::ReadAdvJson url:{0} www.error:{1}", url, www.error));
            yield break;
        }

        string text = www.text;
        if (www.isDone && !string.IsNullOrEmpty(text))
        {
            string advListJsonStr = System.Text.Encoding.UTF8.GetString(www.bytes);
            try
            {
                // Both collections are emptied before parsing, so a parse exception leaves them
                // empty rather than holding the old entries.
                advInfoList.Clear();
                advInfoDic.Clear();

                advInfoList = JsonMapper.ToObject<List<AdvInfo>>(advListJsonStr);
                for (int index = 0; index < advInfoList.Count; index++)
                {
                    // Entries without a name are neither indexed nor downloaded.
                    if (advInfoList[index].advName.Equals(string.Empty))
                    {
                        continue;
                    }
                    // Duplicate IDs keep the last entry in file order, e.g. two entries with ID
                    // "a" named x then y leave advInfoDic["a"] pointing at y, while both pictures
                    // are still downloaded.
                    if (advInfoDic.ContainsKey(advInfoList[index].advID))
                    {
                        advInfoDic[advInfoList[index].advID] = advInfoList[index];
                    }
                    else
                    {
                        advInfoDic.Add(advInfoList[index].advID, advInfoList[index]);
                    }

                    StartCoroutine(DownloadPic(advInfoList[index].advName, advInfoList[index].advUrl));
                }
            }
            catch (Exception e)
            {
                //------异常处理--------
                FFileLogger.LogError(string.Format("FAdvManager::ReadAdvJson() read json is fail,text:{0} error:{1}",
                    text, e.ToString()));
                yield break;
            }
        }
        else
        {
            FFileLogger.LogError(string.Format("FAdvManager::ReadAdvJson www is notd done or text is null, done:{0} text:{1}",
                www.isDone.ToString(), text));
        }
    }

    /// <summary>
    /// Saves one entry's picture under its advName; an existing file is never refetched, so a new
    /// image arrives only after the old file is pruned or removed.
    /// </summary>
    private IEnumerator DownloadPic(string advName, string advUrl)
    {
        if (advName.Equals(string.Empty))
        {
            yield break;
        }
        string picPath = GetLocalAdvPicPath(advName);
        if (File.Exists(picPath))
        {
            yield break;
        }
        // advUrl is a relative path: it is appended to the fixed host, then rebased onto the GMSDK
        // CDN the same way as the config URL.
        string loadUrl = "http://files.ads-cdn.example/" + advUrl;
        loadUrl = loadUrl.Replace("http://files.ads-cdn.example", GMSDK.Instance.cdnStrings.advURL);
        WWW www = new WWW(loadUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            string type;
            // If the header is absent, type stays null and the response is saved as received.
            www.responseHeaders.TryGetValue("CONTENT-TYPE", out type);
            // GIF data is decoded through GifHelper and re-encoded as PNG, so the file saved under
            // advName no longer holds GIF bytes.
            if (type == "image/gif")
            {
                using (MemoryStream stream = new MemoryStream(www.bytes))
                {
                    Texture2D tex = GifHelper.GifToTexture(stream, 0);
                    if (null != tex)
                    {
                        byte[] pngBytes = tex.EncodeToPNG();
                        if (null != pngBytes)
                        {
                            System.IO.FileStream pngFile = new System.IO.FileStream(picPath, System.IO.FileMode.Create);
                            pngFile.Write(pngBytes, 0, pngBytes.Length);
                            pngFile.Close();
                        }
                        // The decoded texture is needed only for encoding and is destroyed right
                        // after.
                        Destroy(tex);
                    }
                    else
                    {
                        FFileLogger.LogError("FAdvManager::DownloadPic() tex is null");
                    }
                }
            }
            else
            {
                // Every other content type is written to disk byte for byte.
                System.IO.FileStream picFile = new System.IO.FileStream(picPath, System.IO.FileMode.Create);
                picFile.Write(www.bytes, 0, www.bytes.Length);
                picFile.Close();
            }
        }
        else
        {
            // A failed download writes no file, so the next config read retries it.
            FFileLogger.LogWarning("FAdvManager::DownloadPic() failed. advName: " + advName + "    advUrl:" + advUrl + "   error: " + www.error);
            yield break;
        }

        
    }

    /// <summary>
    /// Recomputes the folder from FGlobalConfig on each call and overwrites advTextureDir as a side
    /// effect.
    /// </summary>
    private string GetLocalAdvPicPath(string advName)
    {
        advTextureDir = FGlobalConfig.AdvTextureDir() + "/";
        return advTextureDir + advName;
    }

    /// <summary>
    /// Returns null if the player's level is below the value of global config record 50064, if the
    /// ID is unknown, if the cached file is missing, or if decoding fails; otherwise it returns a
    /// new texture decoded from the file.
    /// </summary>
    public Texture GetAdvImage(string advID)
    {
        // If the record is missing, the level gate is skipped entirely.
        tdrStruct.ResGlobalCfg num = FTableMgr.Instance.globalCfg.FindRecord(50064);
        if (num != null && FGameRoot.Instance.roleDataManager.curLvInfo.lv < num.iValue)
        {    
            return null;
        }

        if (!advInfoDic.ContainsKey(advID))
        {
            FFileLogger.Log("FGuangGaoTexture::GetGuangGaoImage() advID is not exit:" + advID);
            return null;
        }

        string advName = advInfoDic[advID].advName;
        string picPath = GetLocalAdvPicPath(advName);
        if (!File.Exists(picPath))
        {
            FFileLogger.Log("FGuangGaoTexture::GetGuangGaoImage() file is not exit:" + picPath);
            return null;
        }
        Texture2D image = null;

        string extend = System.IO.Path.GetExtension(picPath);
        if (!string.IsNullOrEmpty(extend) && extend.ToLower() == "gif")
        {
            System.IO.FileStream fs = System.IO.File.Open(picPath, System.IO.FileMode.Open);
            if (null != fs)
            {
                image = GifHelper.GifToTexture(fs, 0);
                fs.Close();
            }
        }
        else
        {
            
        System.IO.FileStream fs = System.IO.File.Open(picPath, System.IO.FileMode.Open);
        if (null != fs)
        {   
            // LoadImage replaces the 1x1 size with the decoded image's own dimensions.
            image = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            // On a decode failure the texture is dropped and null is returned.
            if (!image.LoadImage(bytes))
            {
                image = null;
            }
        }
        }
        
        return image;
    }

}
