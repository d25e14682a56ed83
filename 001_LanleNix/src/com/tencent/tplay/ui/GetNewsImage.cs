using UnityEngine;
using System.Collections;
using Logger = com.tencent.tplay.comm.Logger;
using System.IO;
using com.tencent.tplay.comm;

namespace com.tencent.tplay.ui
{
    /// <summary>
    /// Loads news pictures: each is fetched once and kept in the persistent folder as
    /// prefix + "_" + the url's hash code (the names CleanOldPic keeps), later loads read the
    /// kept file. isLoading holds while any load runs; m_nDownLoadNumber counts the loads ended,
    /// whether they failed or not, since resetnumber.
    /// </summary>
    public class GetNewsImage : MonoBehaviour
    {
        public delegate void LoadCallBackWithTex(string strUrl, Texture2D tex);

        public LoadCallBackWithTex OnSuccCallBackWithTex;
        public LoadCallBackWithTex OnFailCallBackWithTex;

        public bool isLoading = false;
        public int m_nDownLoadNumber = 0;

        private int iRunning = 0;
        private string strPreFix = "news";

        /// <summary>
        /// Picks the file prefix of a cache type (Configer.G_CACHE_TYPE_*).
        /// </summary>
        public void setPreFix(int iCacheType)
        {
            if (iCacheType == Configer.G_CACHE_TYPE_PL_NEWS)
            {
                strPreFix = "plnews";
            }
            else if (iCacheType == Configer.G_CACHE_TYPE_ACT)
            {
                strPreFix = "act";
            }
            else
            {
                strPreFix = "news";
            }
        }

        /// <summary>
        /// Shows the picture in tex once loaded; on failure tex keeps what it had.
        /// </summary>
        public void SetAsyncImage(string strUrl, UITexture tex)
        {
            BeginLoad();
            StartCoroutine(Load(strUrl, tex, null, false));
        }

        /// <summary>
        /// Hands the picture to OnSuccCallBackWithTex, or defaultTex to OnFailCallBackWithTex.
        /// </summary>
        public void SetAsyncImageAll(string strUrl, Texture2D defaultTex)
        {
            BeginLoad();
            StartCoroutine(Load(strUrl, null, defaultTex, true));
        }

        /// <summary>
        /// Fetches the picture into the cache only.
        /// </summary>
        public void CacheImage(string strUrl)
        {
            BeginLoad();
            StartCoroutine(Load(strUrl, null, null, false));
        }

        public bool isImageCached(string strUrl)
        {
            return !string.IsNullOrEmpty(strUrl) && File.Exists(CachePath(strUrl));
        }

        public int downloadTotalCnt()
        {
            return m_nDownLoadNumber;
        }

        public void resetnumber()
        {
            m_nDownLoadNumber = 0;
        }

        /// <summary>
        /// Stops every load under way; none of them reports.
        /// </summary>
        public void BreakCoroutine()
        {
            StopAllCoroutines();
            iRunning = 0;
            isLoading = false;
        }

        /// <summary>
        /// Sizes t to the picture's proportions within the size t has.
        /// </summary>
        public void setImageSize(ref UITexture t, int width, int height)
        {
            if (t == null || width <= 0 || height <= 0)
            {
                return;
            }
            float scale = Mathf.Min((float)t.width / width, (float)t.height / height);
            t.width = Mathf.Max(1, Mathf.RoundToInt(width * scale));
            t.height = Mathf.Max(1, Mathf.RoundToInt(height * scale));
        }

        private void BeginLoad()
        {
            iRunning++;
            isLoading = true;
        }

        private string CachePath(string strUrl)
        {
            return FileUtils.GetPersistentFilePath() + strPreFix + "_" + strUrl.GetHashCode();
        }

        private IEnumerator Load(string strUrl, UITexture tex, Texture2D defaultTex, bool blCallBack)
        {
            Texture2D loaded = null;
            if (!string.IsNullOrEmpty(strUrl))
            {
                string strCache = CachePath(strUrl);
                bool blCached = File.Exists(strCache);
                WWW www = new WWW(blCached ? "file://" + strCache : strUrl);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    loaded = www.texture;
                    if (!blCached && loaded != null)
                    {
                        try
                        {
                            File.WriteAllBytes(strCache, www.bytes);
                        }
                        catch (IOException ex)
                        {
                            Logger.e("cache " + strUrl + " fail:" + ex.Message);
                        }
                    }
                }
                else
                {
                    Logger.d("load " + strUrl + " fail:" + www.error);
                }
            }

            if (loaded != null && tex != null)
            {
                tex.mainTexture = loaded;
            }
            m_nDownLoadNumber++;
            iRunning--;
            isLoading = iRunning > 0;
            if (blCallBack)
            {
                if (loaded != null)
                {
                    if (OnSuccCallBackWithTex != null)
                    {
                        OnSuccCallBackWithTex(strUrl, loaded);
                    }
                }
                else if (OnFailCallBackWithTex != null)
                {
                    OnFailCallBackWithTex(strUrl, defaultTex);
                }
            }
        }
    }
}
